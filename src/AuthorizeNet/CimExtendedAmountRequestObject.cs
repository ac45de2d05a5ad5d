/*
 * Holds a name, description and money amount for an extended amount such as tax, shipping or duty.
 * It writes them as child elements into a node supplied by the request that owns it, and has no
 * standalone nodes of its own. Initialize sets up the schema and the value store keyed on that
 * schema.
 */
using System.Xml;
using BraneLia.CimLib;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.AuthorizeNet;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>Describes a SplitTender, TaxAmountse</summary>
    internal class CimExtendedAmountRequestObject : CimRequestObjectBase
    {
        //--------------------------------------------------------------------
        internal CimExtendedAmountRequestObject(CimRequestBase parent, CimObjectType objectType)
            : base(parent, objectType)
        { }

        //////////////////////////////////////////////////////////////////////
        // internal methods
        //--------------------------------------------------------------------
        public override void Initialize()
        {
            base.Initialize();
            // An existing schema is kept, and one is built only when none is set. Values, however,
            // is replaced by a new store on every call, so calling Initialize again drops any
            // values set earlier.
            if (Schema == null)
                Schema = CreateSchema();
            this.Values = new PropertyValues(Schema);
        }

        //--------------------------------------------------------------------
        internal override void EmitRequestNodes(XmlNode nodeParent)
        {
            // nothing to do here, we do not have standalone nodes in the extendedAmount tax, shipping and duty types
        }

        //--------------------------------------------------------------------
        internal override void EmitRequestObjectContentNodes(
            XmlNode nodeParent           // the node paren to which we append child nodes
            , ref bool elementAppended  // when this method is called this is the expected initial value in this flag
            )
        {
            // The caller's flag is handed to each of the three calls in turn, so it carries over
            // both the caller's earlier appends and these. The element order in the output follows
            // the order of these calls.
            AppendValueElement(nodeParent, PropertyId.ExtendedAmount_Name, ref elementAppended);
            AppendValueElement(nodeParent, PropertyId.ExtendedAmount_Description, ref elementAppended);
            AppendValueElement(nodeParent, PropertyId.ExtendedAmount_Amount, ref elementAppended);
        }

        //--------------------------------------------------------------------
        internal static PropertyDescriptors CreateSchema()
        {
            PropertyDescriptors schema = new PropertyDescriptors();
            schema.Add(PropertyId.ExtendedAmount_Name, new PropertyDescriptor(PropertyId.ExtendedAmount_Name));
            schema.Add(PropertyId.ExtendedAmount_Description, new PropertyDescriptor(PropertyId.ExtendedAmount_Description));
            // Only the amount is declared as MoneyValue; name and description use the descriptor's
            // default type.
            schema.Add(PropertyId.ExtendedAmount_Amount, new PropertyDescriptor(PropertyId.ExtendedAmount_Amount, PropertyDataType.MoneyValue));
            return schema;
        }
    }
}
