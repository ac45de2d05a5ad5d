/// ****************************************************************************
/// <summary>
/// FILENAME    :   XmlRequestBase.cs
/// 
/// DESCRIPTION :   Base class for common functions for other CIMLib objects
///                 that interface with Xml requests.
/// </summary>
/// ****************************************************************************

using System;
using System.Xml;


namespace BraneLia.CimLib.Common
{
	/// ************************************************************************
    /// <summary>
    /// Brief Desciption :  Base class for common functions for other CIMLib
    ///                     objects that interface with Xml requests.
    /// 
    /// Detailed Desciption:Contains common functions for other CIMLib objects
    ///                     that interface with Xml requests.
    /// </summary>
    /// ************************************************************************
	internal class XmlRequestBase
	{
		#region [Global declarations]

		private XmlDocument xml;
		PropertyValues values;

		#endregion

		#region Constructors
		internal XmlRequestBase()
		{
			// With no document set, AppendAttribute and AppendValueElement cannot create nodes
			// until XmlDocument is assigned.
			xml=null;
		}

		internal XmlRequestBase(XmlDocument xml)
		{
			// The document is held by reference, so nodes appended later show up in the caller's
			// document.
			this.xml=xml;
		}
		#endregion

		#region Properties
		/// ********************************************************************
		/// <summary>
		/// Brief Desciption :  To set/read the Xml Document object
		/// 
		/// Detailed Desciption:Sets/Reads the Xml Document, to um-marshal the 
		///                     response. Returns XmlDocument.
		/// </summary>
		/// ********************************************************************
		internal virtual XmlDocument XmlDocument
		{
			get
			{
				return xml;
			}

			set
			{
				xml=value;
			}
		}

		/// ********************************************************************
		/// <summary>
		/// Brief Desciption :  To set/read the PropertyValues object
		/// 
		/// Detailed Desciption:Sets/Reads the PropertyValues object. Returns 
		///                     PropertyValues.
		/// </summary>
		/// ********************************************************************
		internal virtual PropertyValues Values
		{
			get
			{
				return values;
			}

			set
			{
				values=value;
			}
		}
		#endregion Properties

		#region Functions
		/// ********************************************************************
		/// <summary>
		/// Brief Desciption :  To get a PropertyValue for a specified property.
		/// </summary>
		/// <param name="id">   PropertyId of the property whose value needs to
		///                     be returned.</param>
		/// ********************************************************************
		internal virtual PropertyValue GetValue(PropertyId id)
		{
			PropertyValue propertyValue=null;
			// Returns null rather than throwing when the id is absent, so callers must null-check
			// the result. The values collection must be set first, or this line throws.
			if (values.ContainsKey(id))
			{
				propertyValue=values[id];
			}

			return propertyValue;
		}

		/// ********************************************************************
		/// <summary>
		/// Brief Desciption :  To append an attribute and it's value to Xml 
		///                     element.
		/// </summary>
		/// <param name="element">     Parent element to which the attribute
		///                            os to be appended.</param>
		/// <param name="attributeName">   Attributee name.</param>
		/// <param name="attributeValue">  Attribute value.</param>
		/// ********************************************************************
		internal virtual void AppendAttribute(XmlElement element,string attributeName,
			string attributeValue)
		{
			// The attribute is created from this class's document, so the element passed in must
			// belong to the same document or Append will fail.
			XmlAttribute attribute=xml.CreateAttribute(attributeName);
			attribute.Value=attributeValue;
			element.Attributes.Append(attribute);
			
		}

		/// ********************************************************************
		/// <summary>
		/// Brief Desciption :  To append a specific value to it's parent Xml 
		///                     element.
		/// </summary>
		/// <param name="nodeParent">  Parent element to which the value is to
		//                             be appended.</param>
		/// <param name="elementId">   Element id for the value to append.</param>
		/// <param name="elementAppended"> true/false if some value is appended.
		///                                </param>
		/// ********************************************************************
		internal virtual void AppendValueElement(XmlNode nodeParent,
			PropertyId elementId,ref bool elementAppended)
		{
			// Only a property that HasValue reports on gets an element; otherwise the parent is
			// left unchanged and elementAppended keeps whatever value the caller passed in.
			if (values.HasValue(elementId))
			{
				PropertyValue pv=values[elementId];
				// Both the element name and its text come from the PropertyValue, so the XML shape
				// follows whatever ElementName holds for that id.
				XmlNode node=xml.CreateElement(pv.ElementName);
				node.InnerText=pv.Value;
				nodeParent.AppendChild(node);
				// The flag is only ever set to true here, never reset, so a caller can pass the
				// same variable through several calls and learn whether any of them wrote an
				// element.
				elementAppended=true;
			}
		}
		#endregion Functions

	}
}
