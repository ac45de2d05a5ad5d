/*
 * Carries what the gateway returned for a newly created customer profile: its id, the ids of
 * payment profiles and shipping addresses, and validation responses. Values are set once by the
 * internal constructor and exposed through getters only.
 */
using System.Collections.Generic;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib
{
  public class CreateCustomerProfileResponseData
  {
    #region Fields

    private string customerProfileId;
    private List<string> paymentProfileIds;
    private List<string> shippingAddressIds;
    private List<DirectResponseData> validationResponses;

    #endregion // Fields

    #region Constructor

    /// <summary>
    /// The lists are stored by reference as given, so the getters hand callers the same list
    /// instances, and changes made through them are visible to every holder.
    /// </summary>
    internal CreateCustomerProfileResponseData(
        string customerProfileId, List<string> paymentProfileIds,
        List<string> shippingAddressIds, List<DirectResponseData> validationResponses)
    {
        this.customerProfileId = customerProfileId;
        this.paymentProfileIds = paymentProfileIds;
        this.shippingAddressIds = shippingAddressIds;
        this.validationResponses = validationResponses;
    }

    #endregion // Constructor

    #region Public API

    public string CustomerProfileId
    {
        get { return customerProfileId; }
    }

    public List<string> PaymentProfileIds
    {
        get { return paymentProfileIds; }
    }

    public List<string> ShippingAddressIds
    {
        get { return shippingAddressIds; }
    }

    public List<DirectResponseData> ValidationResponses
    {
        get { return validationResponses; }
    }

    #endregion // Public API
  }
}
