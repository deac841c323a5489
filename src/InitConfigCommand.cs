/*
 * Loads the config files through the config service and builds the hidden-object, mission and
 * purchase sections of the shared configuration from them.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;

using UnityEngine;

public class InitConfigCommand : EventCommand
{
    [Inject]
    public ConfigService configService { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        Debug.Log("[InitConfigCommand] Init Config");

        // An exception at any step is only logged. It skips the assignments after it, so those
        // sections keep their earlier values.
        try
        {
            configService.LoadConfigFiles();
            configuration.hiddenObject = Configuration.HiddenObject.FromConfigService(configService);
            configuration.mission = Configuration.Mission.FromConfigService(configService);
            configuration.purchases = Configuration.Purchase.FromConfigService(configService);
        }
        catch (System.Exception ex)
        {
            Debug.LogErrorFormat("[InitConfigCommand] Failed to load and initialize configuration, ex={0}", ex);
        }
    }
}
