using System.Collections.Generic;

namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// Describes one property a request may carry: its id, the XML element it is written as and
    /// the type of data it holds, which decides how a value is formatted.
    /// </summary>
    internal class PropertyDescriptor
    {
        private PropertyId id;
        private PropertyDataType dataType;

        /// <summary>A property of plain text.</summary>
        internal PropertyDescriptor(PropertyId id)
            : this(id, PropertyDataType.Text)
        {
        }

        internal PropertyDescriptor(PropertyId id, PropertyDataType dataType)
        {
            this.id = id;
            this.dataType = dataType;
        }

        internal PropertyId Id
        {
            get { return id; }
        }

        /// <summary>The element name from PropertyIdToXmlTagMap; empty when the id has none.</summary>
        internal string ElementName
        {
            get { return PropertyIdToXmlTagMap.GetXmlTag(id); }
        }

        internal PropertyDataType DataType
        {
            get { return dataType; }
        }
    }

    /// <summary>
    /// The schema of a request: the properties it supports, by id.
    /// </summary>
    internal class PropertyDescriptors : Dictionary<PropertyId, PropertyDescriptor>
    {
    }
}
