/*
 * Callback shape for handlers that receive a single skeleton Event.
 */
namespace Spine.Unity.Playables
{
    public delegate void SpineEventDelegate(Event e);
}
