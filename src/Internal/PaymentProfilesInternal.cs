/*
 * Holds one customer profile's payment profiles as a collection of PaymentProfile wrappers.
 * Inserting an item while the owning customer profile is in the NewModified or Empty load state
 * sets suspendSubmitOnAdd around the base insert. It also fetches one profile through a parent's
 * collection and builds new profiles.
 */
using BraneLia.CimLib;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.Internal
{
  /// <summary>
  /// Encapsulates a collection of PaymentProfile objects
  /// </summary>
  internal class PaymentProfilesInternal : CimDictionaryBase<PaymentProfile>
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="wrapper">PaymentProfiles instance that wrapped this internal object</param>
    internal PaymentProfilesInternal(PaymentProfiles wrapper, CustomerProfileInternal parent)
      : base(wrapper, null != parent ? parent.CimLibPublic : null, CimLibObjectType.PaymentProfiles, parent, CimObjectType.PaymentProfile, false)
    {
      // Empty
    }

    protected override void InsertItem(int index, PaymentProfile item)
    {
      try
      {
        if (null != parent)
        {
          CustomerProfileInternal p = parent as CustomerProfileInternal;
          // Only a CustomerProfileInternal parent in one of these two states sets the flag; any
          // other parent, or none, leaves it false.
          if ((null != p) && ((p.LoadState == CimObjectLoadState.NewModified) || (p.LoadState == CimObjectLoadState.Empty)))
          {
            suspendSubmitOnAdd = true;
          }
        }

        base.InsertItem(index, item);
      }
      finally
      {
        // Runs even if the base insert throws, so every insert ends with the flag cleared.
        suspendSubmitOnAdd = false;
      }
    }

    internal static PaymentProfile GetPaymentProfile(CustomerProfile parentProfile, string paymentProfileId)
    {
      GatewayResponse response = null;
      // The gateway response from the retrieval is discarded; callers get only the profile.
      return parentProfile.PaymentProfiles.Wrapped.RetrieveGatewayObject(parentProfile, paymentProfileId, out response);
    }

    internal override CimObjectBase<PaymentProfile> CreateNew(CimLibObjectBase parent, CimServiceRequestVerb requestVerb)
    {
      // Builds a public PaymentProfile wrapper with the given verb and returns the internal object
      // it holds.
      return new PaymentProfile(CimLibPublic, parent, requestVerb).Wrapped;
    }
  }
}
