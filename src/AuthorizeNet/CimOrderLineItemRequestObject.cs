/*
 * Describes one order line item as a request object attached to a parent request. Initialize
 * builds a schema of six item properties and an empty value set. EmitRequestObjectContentNodes
 * writes the item's values as child elements of a node the caller supplies. Quantity, unit price
 * and the taxable flag carry double, money and boolean data types in the schema, and the rest use
 * the descriptor default. Unlike the request classes, this schema holds no authentication or
 * reference ids.
 */
using System;

namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimOrderLineItemRequestObject : CimRequestObjectBase
	{
		//-----------------------------------------------------------------------------
		internal CimOrderLineItemRequestObject(CimRequestBase parent, Internal.CimObjectType objectType)
			: base(parent, objectType)
		{
		}

		//-----------------------------------------------------------------------------
		public override void Initialize()
		{
			// Base setup first, so a schema present afterwards is kept.
			base.Initialize();

			if (this.Schema == null)
				this.Schema = CreateSchema();

			// Any values set before this call are dropped, because a new value set replaces them.
			this.Values = new Common.PropertyValues(this.Schema);
		}

		//-----------------------------------------------------------------------------
		internal override void EmitRequestNodes(System.Xml.XmlNode nodeParent)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		//-----------------------------------------------------------------------------
		internal override void EmitRequestObjectContentNodes(System.Xml.XmlNode nodeParent, ref bool elementAppended)
		{
			// These children go into the caller's node, and the flag tells the caller whether any
			// were written, so it can leave out an empty item.
			AppendValueElement(nodeParent, Common.PropertyId.OrderLineItem_ID, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.OrderLineItem_Name, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.OrderLineItem_Description, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.OrderLineItem_Quantity, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.OrderLineItem_UnitPrice, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.OrderLineItem_IsTaxable, ref elementAppended);
		}

		//-----------------------------------------------------------------------------
		internal static Common.PropertyDescriptors CreateSchema()
		{
			Common.PropertyDescriptors properties = new Common.PropertyDescriptors();

			properties.Add(Common.PropertyId.OrderLineItem_ID, new Common.PropertyDescriptor(Common.PropertyId.OrderLineItem_ID));
			properties.Add(Common.PropertyId.OrderLineItem_Name, new Common.PropertyDescriptor(Common.PropertyId.OrderLineItem_Name));
			properties.Add(Common.PropertyId.OrderLineItem_Description, new Common.PropertyDescriptor(Common.PropertyId.OrderLineItem_Description));
			// Quantity is declared a double value rather than the default type.
			properties.Add(Common.PropertyId.OrderLineItem_Quantity, new Common.PropertyDescriptor(Common.PropertyId.OrderLineItem_Quantity, Common.PropertyDataType.DoubleValue));
			// Price uses the money type, separate from the double type used for quantity.
			properties.Add(Common.PropertyId.OrderLineItem_UnitPrice, new Common.PropertyDescriptor(Common.PropertyId.OrderLineItem_UnitPrice, Common.PropertyDataType.MoneyValue));
			// The taxable flag is declared a boolean value.
			properties.Add(Common.PropertyId.OrderLineItem_IsTaxable, new Common.PropertyDescriptor(Common.PropertyId.OrderLineItem_IsTaxable, Common.PropertyDataType.BooleanValue));

			return properties;
		}
	}
}
