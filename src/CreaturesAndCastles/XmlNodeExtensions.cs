/*
 * Reads XML attributes by name, returning a caller-supplied default only when the attribute is
 * absent and otherwise converting its text to string, int, float or bool. The shorter overloads
 * use null, 0 or false as the default. The texture helper reads an attribute as a string and
 * passes it, with a base coordinate, to TextureLoadHelper.
 */
using System;
using Sce.PlayStation.Core;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace CreaturesAndCastles
{
	public static class XmlNodeExtensions
	{
		public static string GetNodeAttributeValue(this XmlNode node, string attribute)
		{
			return node.GetNodeAttributeValue(attribute, null);
		}
		
		public static string GetNodeAttributeValue(this XmlNode node, string attribute, string defaultValue)
		{
			return node.Attributes[attribute] != null ? node.Attributes[attribute].Value : defaultValue;
		}
		
		public static int GetNodeAttributeValueAsInt(this XmlNode node, string attribute, int defaultValue)
		{
			// An attribute that is present but non-numeric makes Convert.ToInt32 throw
			// FormatException, and one outside Int32 range makes it throw OverflowException;
			// neither case falls back to the default.
			return node.Attributes[attribute] != null ? Convert.ToInt32(node.Attributes[attribute].Value) : defaultValue;
		}
		public static int GetNodeAttributeValueAsInt(this XmlNode node, string attribute)
		{
			return node.GetNodeAttributeValueAsInt(attribute,0);
		}
		
		public static float GetNodeAttributeValueAsFloat(this XmlNode node, string attribute, float defaultValue)
		{
			return node.Attributes[attribute] != null ? ConversionHelper.ToSingleSafe(node.Attributes[attribute].Value) : defaultValue;
		}
		public static float GetNodeAttributeValueAsFloat(this XmlNode node, string attribute)
		{
			return node.GetNodeAttributeValueAsFloat(attribute,0);
		}
		
		public static bool GetNodeAttributeValueAsBoolean(this XmlNode node, string attribute, bool defaultValue)
		{
			// Convert.ToBoolean accepts only "true" or "false", in any letter case, so text such
			// as "1" throws FormatException.
			return node.Attributes[attribute] != null ? Convert.ToBoolean(node.Attributes[attribute].Value) : defaultValue;
		}
		public static bool GetNodeAttributeValueAsBoolean(this XmlNode node, string attribute)
		{
			return node.GetNodeAttributeValueAsBoolean(attribute,false);
		}
		
		public static float GetSecondTextureCoordinateFromNodeAttribute(this XmlNode node, string attribute, float baseCoordinate)
		{
			// A missing attribute gives null here, and that null is still passed on with the base
			// coordinate.
			string secondCoordinateInfo = node.GetNodeAttributeValue(attribute);
			return TextureLoadHelper.GetSecondTextureCoordinate(baseCoordinate, secondCoordinateInfo);
		}
	}
}
