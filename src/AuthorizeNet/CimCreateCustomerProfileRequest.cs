/*
 * Builds the body of a create-customer-profile request: the base nodes, then a reference id, then
 * a profile element that holds the object's own content plus its payment profiles and shipping
 * addresses, then the validation mode.
 */
using System.Xml;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimCreateCustomerProfileRequest : CimCustomerProfileRequestBase
	{
		internal CimCreateCustomerProfileRequest(ICimService service, ICimRequest parent, CimLibObjectBase requestingObject, CimServiceRequestType requestType)
			: base(service, parent, requestingObject, requestType)
		{
		}

		internal override void EmitRequestNodes(XmlNode nodeParent)
		{
			bool wasEmitted = false;
			base.EmitRequestNodes(nodeParent);

			AppendValueElement(nodeParent, PropertyId.General_ReferenceId, ref wasEmitted);

			// Reset so that the profile element is appended only when its content or a dependent
			// request wrote into it, and an empty profile is left out.
			wasEmitted = false;
			XmlNode nodeProfile = XmlDocument.CreateElement("profile");
			base.EmitRequestObjectContentNodes(nodeProfile, ref wasEmitted);

			EmitDependentRequestsOfType(nodeProfile, CimObjectType.PaymentProfile, "paymentProfiles", ref wasEmitted);
			EmitDependentRequestsOfType(nodeProfile, CimObjectType.CustomerAddress, "shipToList", ref wasEmitted);

			if (wasEmitted)
			{
				nodeParent.AppendChild(nodeProfile);
			}

			AppendValueElement(nodeParent, PropertyId.CustomerProfile_ValidationMode, ref wasEmitted);
		}

		/// <summary>
		/// Only liveMode or testMode make the reply carry a direct response. Any other mode gives
		/// false.
		/// </summary>
		protected override bool ContainsDirectResponse
		{
			get
			{
				bool containsDirectResponse = false;
				ValidationMode validationMode = GetValidationMode(PropertyId.CustomerProfile_ValidationMode);

				if (validationMode == ValidationMode.liveMode ||
					validationMode == ValidationMode.testMode)
				{
					containsDirectResponse = true;
				}

				return containsDirectResponse;
			}
		}
	}
}
