/*
 * Builds the create-payment-profile request body. After the base writes merchant authentication,
 * it adds the reference id and the customer profile id, then wraps the shared profile content in a
 * paymentProfile element, then the validation mode. ContainsDirectResponse reports whether a
 * direct response is expected, which depends on the validation mode stored in Values.
 */
using System.Xml;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>
    /// This request creates a <see cref="PaymentProfile"/> for a newly created <see cref="CustomerProfile"/>.
    /// </summary>
    internal class CimCreateCustomerPaymentProfileRequest : CimPaymentProfileRequestBase
    {
        /// <summary>
        /// Constructs a request to create a payment profile.
        /// </summary>
        /// <param name="service">The primary service that knows about the gateway.</param>
        /// <param name="parent">The parent request (CustomerProfile).</param>
        /// <param name="requestingObject">The object that has supplied the parameters for the request.</param>
        /// <param name="requestType">The type of request.</param>
        internal CimCreateCustomerPaymentProfileRequest(ICimService service, ICimRequest parent, CimLibObjectBase requestingObject, CimServiceRequestType requestType) : base(service, parent, requestingObject, requestType)
        {
        }

 
        /// <summary>
        /// Emits nodes common to all profiles.
        /// </summary>
        /// <param name="nodeParent">The parent node for the <see cref="PaymentProfile"/></param>
        internal override void EmitRequestNodes(XmlNode nodeParent)
        {
            // This flag only gathers the results of the appends below. paymentProfile is attached
            // even when the flag stays false, so the request always carries the container,
            // possibly empty.
            bool elementAppended = false;
            // Emit common requests
            base.EmitRequestNodes(nodeParent);

            // The reference id for the request
            AppendValueElement(nodeParent, PropertyId.General_ReferenceId, ref elementAppended);

            // The Customer Profile Id
            AppendValueElement(nodeParent, PropertyId.PaymentProfile_CustomerProfileId, ref elementAppended);

            // The paymentProfile container element (continue the payment profile nodes here)
            XmlNode nodePaymentProfile = XmlDocument.CreateElement("paymentProfile");

            // Emit the payment profile contents
            EmitRequestObjectContentNodes(nodePaymentProfile, ref elementAppended);

            // Append the payment profile object
            nodeParent.AppendChild(nodePaymentProfile);

            // The validation mode, which decides whether the reply carries a direct response
            AppendValueElement(nodeParent, PropertyId.PaymentProfile_ValidationMode, ref elementAppended);
        }

        /// <summary>
        /// True if the request contains a response message when created.
        /// </summary>
        /// <remarks>
        /// The request will contain a response message when the
        /// request contains test or live validation.
        /// </remarks>
        protected override bool ContainsDirectResponse
        {
            get
            {
                bool containsResponse = false;
                // Reads the mode stored under PaymentProfile_ValidationMode. Only liveMode or
                // testMode make the answer true; any other value leaves it false.
                ValidationMode validationMode = GetValidationMode(PropertyId.PaymentProfile_ValidationMode);
                if (ValidationMode.liveMode == validationMode || ValidationMode.testMode == validationMode)
                {
                    containsResponse = true;
                }

                // The result decides whether this create request expects a response message, so
                // changing the set of modes here changes that for every caller.
                return containsResponse;
            }
        }
    }
}
