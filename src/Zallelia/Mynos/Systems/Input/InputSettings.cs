/*
 * Holds the XML-serializable input configuration: the framework version it was written with and a
 * bool per KeyCode.
 */
using System.Xml.Serialization;
using UnityEngine;
using Zallelia.Mynos.Collections;
using Zallelia.Mynos;

namespace Zallelia.Mynos.Systems.Input
{
    [XmlRoot(Namespace = "http://www.gamestudio.example/mynos")]
    public class InputSettings
    {
        public InputSettings()
        {
            // A new instance records the current framework version and starts with an empty,
            // non-null key map.
            FrameworkVersion = VersionInfo.FrameworkVersion;
            KeyCodes = new SerializableDictionary<KeyCode, bool>();
        }

        public static string PathToInputSettings = Application.dataPath + "/Configs/Input.myn";

        public VersionInfo FrameworkVersion { get; set; }

        public SerializableDictionary<KeyCode, bool> KeyCodes { get; set; }
    }
}
