/*
 * XmlSerializer layout of the strings file: a stringresources root holding a strings list of
 * string elements, each with an id attribute and one child element per language code.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("stringresources")]
public class XMLLocalizedStringContainer
{
    [XmlArray("strings")]
    [XmlArrayItem("string")]
    public List<XMLLocalizedStringNode> xmlLocalizedStringNodes = new List<XMLLocalizedStringNode>();
}

public class XMLLocalizedStringNode
{
    [XmlAttribute("id")]
    public string id;

    /// <summary>
    /// LocalizationManager looks these fields up by name from its language codes, so each of its
    /// codes needs a field here.
    /// </summary>
    public string en;
    public string sk;
    public string es;
    public string pt;
    public string it;
    public string de;
    public string fr;
    public string ru;
    public string chn;
    public string chns;
    
}
