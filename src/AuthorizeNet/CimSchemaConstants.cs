using System.Linq;

namespace BraneLia.CimLib.AuthorizeNet {
    /// <summary>
    /// Known values for building and decoding xml sent to and from the gateway.
    /// </summary>
    static class CimSchemaConstants {
        /// <summary>xmlns attribute name in the CIM API.</summary>
        internal const string xmlns = "xmlns";

        /// <summary>xmlns:xsi attribute name.</summary>
        internal const string xmlns_xsi = "xmlns:xsi";

        /// <summary>xmlns:xsd attribute name.</summary>
        internal const string xmlns_xsd = "xmlns:xsd";

        /// <summary>Xsi Path.</summary>
        internal const string SchemaInstancePath = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>Xsd Path.</summary>
        internal const string XsdSchemaPath = "http://www.w3.org/2001/XMLSchema";

        /// <summary>Schema Path.</summary>
        internal const string ArbSchemaPath = "AnetApi/xml/v1/schema/AnetApiSchema.xsd";
    }
}
