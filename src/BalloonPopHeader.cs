using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The balloon mode's XML header: the device it is set up for and one element per balloon kind,
/// whose GetComponent names the kind (apple_balloon ... figglecorn_balloon). The XML must match
/// this structure exactly, or reading it fails.
/// </summary>
[XmlRoot("BalloonPopHeader")]
public class BalloonPopHeader {
	public string DeviceName;
	
	[XmlArray("modeElements")]
	[XmlArrayItem("modeElement")]
	public BalloonPopHeader_ModeElement[] modeElements;
	
	public static object DeserializeMode(string xml) {
		XmlSerializer serializer = new XmlSerializer(typeof(BalloonPopHeader));
		using(StringReader reader = new StringReader(xml))
			return serializer.Deserialize(reader);
	}
	
	public string SerializeMode(OUTPUT_TYPE outputType) {
		XmlSerializer serializer = new XmlSerializer(typeof(BalloonPopHeader));
		using(StringWriter writer = new StringWriter()) {
			serializer.Serialize(writer, this);
			return writer.ToString();
		}
	}
}

public class BalloonPopHeader_ModeElement {
	[XmlAttribute]
	public string GetComponent;
}

public enum OUTPUT_TYPE {
	TO_STRING,
}
