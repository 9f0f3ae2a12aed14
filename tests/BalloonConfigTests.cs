/*
 * Checks that the balloon-pop config component reads mode XML from its header text asset and
 * raises MODE_CONFIGURATION_COMPLETE with its game object once when sent Init. Malformed XML
 * raises nothing and writes an XML error to standard error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BalloonConfigTests : SceneTest
{
    static readonly string ModeXml = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "BalloonPopMode.xml"));

    static mgr_Config_BalloonPop Config(string xml, List<GameObject> announced)
    {
        // The header text and the handler are set before SetActive(true), so anything the
        // component runs on activation already sees them.
        GameObject go = Inactive("BalloonPopConfig");
        mgr_Config_BalloonPop config = go.AddComponent<mgr_Config_BalloonPop>();
        config.modeXMLHeader = new TextAsset(xml);
        config.MODE_CONFIGURATION_COMPLETE += (sender, e) => announced.Add(e.gameobject);
        go.SetActive(true);
        return config;
    }

    [Fact]
    public void InitReadsTheModeAndAnnouncesItOnce()
    {
        var announced = new List<GameObject>();
        mgr_Config_BalloonPop config = Config(ModeXml, announced);
        config.gameObject.SendMessage("Init");
        Assert.Equal(new[] { config.gameObject }, announced);
    }

    [Fact]
    public void MalformedXmlFailsAndAnnouncesNothing()
    {
        var announced = new List<GameObject>();
        mgr_Config_BalloonPop config = Config("<BalloonPopHeader><DeviceName>iPhone</BalloonPopHeader>", announced);
        var errors = new StringWriter();
        TextWriter stderr = Console.Error;
        // Standard error goes to a StringWriter only around Init, so the XML error text can be
        // checked, and is then put back.
        Console.SetError(errors);
        config.gameObject.SendMessage("Init");
        Console.SetError(stderr);
        Assert.Empty(announced);
        Assert.Contains("There is an error in XML document", errors.ToString());
    }
}
