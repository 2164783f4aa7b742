/*
 * Maps the attributes of an XML element for XmlSerializer; each field takes the attribute of the
 * same name and stays a string, so numeric sizes need parsing.
 */
using UnityEngine;

public class map {

    [System.Xml.Serialization.XmlAttributeAttribute("version")]
    public string version;
    [System.Xml.Serialization.XmlAttributeAttribute("orientation")]
    public string orientation;
    [System.Xml.Serialization.XmlAttributeAttribute("width")]
    public string width;
    [System.Xml.Serialization.XmlAttributeAttribute("height")]
    public string height;
    [System.Xml.Serialization.XmlAttributeAttribute("tilewidth")]
    public string tilewidth;
    [System.Xml.Serialization.XmlAttributeAttribute("tileheight")]
    public string tileheight;
}
