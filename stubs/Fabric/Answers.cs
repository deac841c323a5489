// Fabric Answers stand-in (own code, written from the game's callers): there is no analytics
// service here, so an event is written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fabric.Answers
{
    public class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            var attributes = customAttributes == null ? string.Empty : string.Join(", ", customAttributes.Select(pair => pair.Key + "=" + pair.Value));
            Debug.LogFormat("[Answers] {0} {{{1}}}", eventName, attributes);
        }
    }
}
