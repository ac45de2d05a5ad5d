/*
 * Turns the parsed XML of a CIM service reply into the result object for the request that produced
 * it. ParseResponseObject switches on the request type and hands the XPathHelper to one private
 * parser. Delete and update requests yield null, and an unlisted type throws. Payment profiles and
 * addresses are built by shared node parsers that read paths relative to a given navigator, so the
 * same code serves a standalone reply and each entry inside a full customer profile. Each object
 * filled from XML has its UseInternalStates flag set while it is filled and cleared in a finally
 * block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;


using BraneLia.CimLib.Common;
using BraneLia.CimLib.Internal;


namespace BraneLia.CimLib.AuthorizeNet
{
    internal static class CimResponseParser
    {
        /// <summary>
        /// The result is an untyped Object whose concrete type depends on requestType: an
        /// ArrayList, CreateCustomerProfileResponseData, DirectResponseData, string,
        /// PaymentProfile, CustomerProfile, List&lt;string&gt;, CustomerAddress, or null. The
        /// caller must cast it to the type that matches the request it sent.
        /// </summary>
        internal static Object ParseResponseObject(CimLib cimLib, XPathHelper xpathHelper, CimServiceRequestType requestType)
        {
            Object parsedObject = null;

            switch (requestType)
            {
                case CimServiceRequestType.CreateCustomerPaymentProfile:
                    parsedObject = ParseCreateCustomerPaymentProfileResponse(cimLib, xpathHelper);
                    break;

                case CimServiceRequestType.CreateCustomerProfile:
                    parsedObject = ParseCreateCustomerProfileResponse(cimLib, xpathHelper);
                    break;

                case CimServiceRequestType.CreateCustomerProfileTransaction:
                    parsedObject = ParseCreateCustomerProfileTransactionResponse(cimLib, xpathHelper);
                    break;

                case CimServiceRequestType.CreateCustomerShippingAddress:
                    parsedObject = ParseCreateCustomerShippingAddressResponse(xpathHelper);
                    break;

                case CimServiceRequestType.GetCustomerPaymentProfile:
                    parsedObject = ParseGetCustomerPaymentProfileResponse(cimLib, xpathHelper);
                    break;

                case CimServiceRequestType.GetCustomerProfile:
                    parsedObject = ParseGetCustomerProfileResponse(cimLib, xpathHelper);
                    break;

                case CimServiceRequestType.GetCustomerProfileIds:
                    parsedObject = ParseGetCustomerProfileIdsResponse(cimLib, xpathHelper);
                    break;

                case CimServiceRequestType.GetCustomerShippingAddress:
                    parsedObject = ParseGetCustomerShippingAddressResponse(cimLib, xpathHelper);
                    break;

                case CimServiceRequestType.ValidateCustomerPaymentProfile:
                    parsedObject = ParseValidateCustomerPaymentProfileResponse(cimLib, xpathHelper);
                    break;

                // These request types have no reply content to parse, so they give null rather
                // than an error.
                case CimServiceRequestType.DeleteCustomerPaymentProfile:
                case CimServiceRequestType.DeleteCustomerProfile:
                case CimServiceRequestType.DeleteCustomerShippingAddress:
                case CimServiceRequestType.UpdateCustomerPaymentProfile:
                case CimServiceRequestType.UpdateCustomerProfile:
                case CimServiceRequestType.UpdateCustomerShippingAddress:
                    parsedObject = null;
                    break;

                // Any request type not listed above throws, so a new request type needs its own
                // case here before its replies can be parsed.
                default:
                    throw new CimLibInternalException("Unsupported parsedObject type.");
            }
            return parsedObject;
        }

        /// <summary>
        /// Returns a two-element ArrayList of [payment profile id, validation response], or null
        /// when both are missing. Either element may be null or empty; for example, a reply with an
        /// id but no validationDirectResponse gives [id, null].
        /// </summary>
        static private Object ParseCreateCustomerPaymentProfileResponse(CimLib cimLib, XPathHelper xpathHelper)
        {
            Object results = null;
            if (xpathHelper != null)
            {
                string customerPaymentProfileId = xpathHelper.GetNodeTextFromXPath("/cim:customerPaymentProfileId");

                string directResponse = xpathHelper.GetNodeTextFromXPath("/cim:validationDirectResponse");
                DirectResponseData validationResponseData = null;
                if (!String.IsNullOrEmpty(directResponse))
                {
                    validationResponseData = new DirectResponseData(cimLib, null, directResponse, false);
                }

                // Null is returned only when both the id and the validation response are absent.
                if (!String.IsNullOrEmpty(customerPaymentProfileId) || validationResponseData != null)
                {
                    results = new ArrayList(new Object[] { customerPaymentProfileId, validationResponseData });
                }
            }
            return results;
        }

        /// <summary>
        /// Unlike most parsers here, this one returns a CreateCustomerProfileResponseData whenever
        /// the helper exists, even if no profile id was found. The id lists are passed through
        /// unchanged.
        /// </summary>
        static private Object ParseCreateCustomerProfileResponse(CimLib cimLib, XPathHelper xpathHelper)
        {
            Object results = null;
            if (xpathHelper != null)
            {
                string customerProfileId = xpathHelper.GetNodeTextFromXPath("/cim:customerProfileId");
                List<string> customerPaymentProfileIds = xpathHelper.GetStringListFromXPath("/cim:customerPaymentProfileIdList");
                List<string> customerShippingAddressIds = xpathHelper.GetStringListFromXPath("/cim:customerShippingAddressIdList");
                List<string> validationDirectResponseList = xpathHelper.GetStringListFromXPath("/cim:validationDirectResponseList");

                List<DirectResponseData> validationResults = new List<DirectResponseData>();
                // Each validation string becomes its own DirectResponseData in the same order, so
                // two strings give two entries and an empty list stays empty.
                foreach (string directResponse in validationDirectResponseList)
                {
                    validationResults.Add(new DirectResponseData(cimLib, null, directResponse, false));
                }
                results = new CreateCustomerProfileResponseData(customerProfileId, customerPaymentProfileIds, customerShippingAddressIds, validationResults);
            }
            return results;
        }

        static private Object ParseCreateCustomerProfileTransactionResponse(CimLib cimLib, XPathHelper xpathHelper)
        {
            Object results = null;
            if (xpathHelper != null)
            {
                string directResponse = xpathHelper.GetNodeTextFromXPath("/cim:directResponse");
                if (!String.IsNullOrEmpty(directResponse))
                {
                    // This is the only parser here that uses the three-argument DirectResponseData
                    // constructor; the others pass an extra false.
                    results = new DirectResponseData(cimLib, null, directResponse);
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the new address id as a plain string, or null when the element is missing or
        /// empty. It takes no CimLib because no library object is built.
        /// </summary>
        static private Object ParseCreateCustomerShippingAddressResponse(XPathHelper xpathHelper)
        {
            Object results = null;
            if (xpathHelper != null)
            {
                string custAddressId = xpathHelper.GetNodeTextFromXPath("/cim:customerAddressId");
                if (!String.IsNullOrEmpty(custAddressId))
                {
                    results = custAddressId;
                }
            }
            return results;
        }

        static private Object ParseGetCustomerPaymentProfileResponse(CimLib cimLib, XPathHelper xpathHelper)
        {
            Object results = null;
            if (xpathHelper != null)
            {
                // The payment profile element is located first and then parsed relative to that
                // node. It gets a null parent because this reply holds no enclosing customer
                // profile.
                XPathNavigator nodeRoot = xpathHelper.GetNavigatorFromXPath("/cim:paymentProfile");
                if (nodeRoot != null)
                {
                    results = ParsePaymentProfileInternalNodes(cimLib, null, xpathHelper, nodeRoot);
                }
            }
            return results;
        }

        /// <summary>
        /// Builds a PaymentProfile from the element at nodeRoot, reading every child path relative
        /// to that node through the static XPathHelper overloads with the helper's namespace
        /// manager, so the cim prefix resolves. It serves both the single-profile reply and each
        /// paymentProfiles entry of a full customer profile, which supplies parentProfile. It
        /// returns null only when xpathHelper is null.
        /// </summary>
        static private PaymentProfile ParsePaymentProfileInternalNodes(
            CimLib cimLib,
            CustomerProfile parentProfile, 
            XPathHelper xpathHelper, 
            XPathNavigator nodeRoot)
        {
            PaymentProfile newPaymentProfile = null;

            if (xpathHelper != null)
            {
                newPaymentProfile = new PaymentProfile(cimLib, parentProfile);
                PaymentProfileInternal internalObj = newPaymentProfile.Wrapped;

                #region UseInternalStates
                // The finally clears UseInternalStates even if a read throws, so the object is
                // never handed back with the flag still set.
                try
                {
                    internalObj.UseInternalStates = true;

                    string paymentProfileId = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:customerPaymentProfileId");
                    // The id is assigned only when present, so an empty element leaves the
                    // object's own default id in place. The profile and address parsers below
                    // follow the same rule.
                    if (!String.IsNullOrEmpty(paymentProfileId))
                    {
                        internalObj.Id = paymentProfileId;
                    }

                    // Missing or unrecognised customerType text falls back to CustomerType.Unknown
                    // through GetEnumValue.
                    internalObj.CustomerType = (CustomerType)GetEnumValue(nodeRoot, xpathHelper, "cim:customerType",
                        PropertyId.PaymentProfile_CustomerType, (int)CustomerType.Unknown);

                    XPathNodeIterator billToIterator = nodeRoot.Select("cim:billTo", xpathHelper.NamespaceManager);
                    // Only the first billTo element is read, and any further ones are ignored.
                    // Without a billTo element, the name, address and phone fields are left unset.
                    if (billToIterator.MoveNext())
                    {
                        internalObj.FirstName = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:firstName");
                        internalObj.LastName = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:lastName");
                        internalObj.Company = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:company");
                        internalObj.StreetAddress = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:address");
                        internalObj.City = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:city");
                        internalObj.State = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:state");
                        internalObj.Zip = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:zip");
                        internalObj.Country = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:country");
                        internalObj.PhoneNumber = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:phoneNumber");
                        internalObj.FaxNumber = XPathHelper.GetNodeTextFromXPath(billToIterator.Current, xpathHelper.NamespaceManager, "cim:faxNumber");
                    }

                    XPathNavigator creditCardNode = XPathHelper.GetNavigatorFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:payment/cim:creditCard");
                    // Credit card data takes precedence: the bankAccount node is looked at only
                    // when no creditCard element exists, so at most one payment kind is filled.
                    if (creditCardNode != null)
                    {
                        internalObj.CreditCardNumber = XPathHelper.GetNodeTextFromXPath(creditCardNode, xpathHelper.NamespaceManager, "cim:cardNumber");
                    }
                    else
                    {
                        XPathNavigator bankAccountNode = XPathHelper.GetNavigatorFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:payment/cim:bankAccount");
                        if (bankAccountNode != null)
                        {
                            // Account type and eCheck type text that is missing or unknown becomes
                            // the Unknown member of its enum.
                            internalObj.BankAccountType = (BankAccountType)GetEnumValue(bankAccountNode, xpathHelper, "cim:accountType",
                                PropertyId.PaymentProfile_BankAccountType, (int)BankAccountType.Unknown);

                            internalObj.BankNameOnAccount = XPathHelper.GetNodeTextFromXPath(bankAccountNode, xpathHelper.NamespaceManager, "cim:nameOnAccount");
                            internalObj.ECheckType = (ECheckType)GetEnumValue(bankAccountNode, xpathHelper, "cim:echeckType",
                                PropertyId.PaymentProfile_ECheckType, (int)ECheckType.Unknown);
                            internalObj.BankName = XPathHelper.GetNodeTextFromXPath(bankAccountNode, xpathHelper.NamespaceManager, "cim:bankName");
                            internalObj.BankRoutingNumber = XPathHelper.GetNodeTextFromXPath(bankAccountNode, xpathHelper.NamespaceManager, "cim:routingNumber");
                            internalObj.BankAccountNumber = XPathHelper.GetNodeTextFromXPath(bankAccountNode, xpathHelper.NamespaceManager, "cim:accountNumber");
                        }
                    }

                    // The driver's licence block is optional. Its date of birth is read as a
                    // DateTime rather than as text.
                    XPathNavigator driversLicenseNode = XPathHelper.GetNavigatorFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:driversLicense");
                    if (driversLicenseNode != null)
                    {
                        internalObj.CustomerDriversLicenseState = XPathHelper.GetNodeTextFromXPath(driversLicenseNode, xpathHelper.NamespaceManager, "cim:state");
                        internalObj.CustomerDriversLicenseNumber = XPathHelper.GetNodeTextFromXPath(driversLicenseNode, xpathHelper.NamespaceManager, "cim:number");
                        internalObj.CustomerDriversLicenseDOB = XPathHelper.GetNodeDateTimeValueFromXPath(driversLicenseNode, xpathHelper.NamespaceManager, "cim:dateOfBirth");
                    }

                    // The tax id sits directly under the profile node, outside both billTo and
                    // driversLicense.
                    internalObj.CustomerTaxId = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:taxId");
                }
                finally
                {
                    internalObj.UseInternalStates = false;
                }
                #endregion
            }
            return newPaymentProfile;
        }

        /// <summary>
        /// Returns a CustomerProfile whenever the helper exists, even if no profile id was found.
        /// Nested payment profiles and shipping addresses are parsed with this profile as their
        /// parent.
        /// </summary>
        static private Object ParseGetCustomerProfileResponse(CimLib cimLib, XPathHelper xpathHelper)
        {
            Object results = null;
            if (xpathHelper != null)
            {
                CustomerProfile customerProfile = new CustomerProfile(cimLib);
                CustomerProfileInternal internalObj = customerProfile.Wrapped;

                #region UseInternalStates
                try
                {
                    // Lazy loading is suspended and internal states are enabled before any field
                    // is written, so filling the collections below does not trigger loads. The
                    // finally clears both flags in reverse order.
                    internalObj.SuspendLazyLoading = true;
                    internalObj.UseInternalStates = true;

                    string customerProfileId = xpathHelper.GetNodeTextFromXPath("/cim:profile/cim:customerProfileId");
                    if (!String.IsNullOrEmpty(customerProfileId))
                    {
                        internalObj.Id = customerProfileId;
                    }

                    internalObj.MerchantCustomerId = xpathHelper.GetNodeTextFromXPath("/cim:profile/cim:merchantCustomerId");
                    internalObj.Description = xpathHelper.GetNodeTextFromXPath("/cim:profile/cim:description");
                    internalObj.Email = xpathHelper.GetNodeTextFromXPath("/cim:profile/cim:email");

                    XPathNodeIterator paymentProfilesIterator = xpathHelper.GetNodeIteratorFromXPath("/cim:profile/cim:paymentProfiles");
                    while (paymentProfilesIterator.MoveNext())
                    {
                        // Each paymentProfiles element is parsed relative to its own node with
                        // customerProfile as parent. The result is then added through
                        // AddWithoutSubmit.
                        PaymentProfile paymentProfile = ParsePaymentProfileInternalNodes(cimLib, customerProfile, xpathHelper, paymentProfilesIterator.Current);
                        if (paymentProfile != null)
                        {
                            internalObj.PaymentProfiles.Wrapped.AddWithoutSubmit(paymentProfile);
                        }
                    }

                    XPathNodeIterator shipToAddressesIterator = xpathHelper.GetNodeIteratorFromXPath("/cim:profile/cim:shipToList");
                    while (shipToAddressesIterator.MoveNext())
                    {
                        // Each shipToList element is handled the same way, becoming a
                        // CustomerAddress parented to this profile.
                        CustomerAddress customerAddress = ParseCustomerAddressInternalNodes(cimLib, customerProfile, xpathHelper, shipToAddressesIterator.Current);
                        if (customerAddress != null)
                        {
                            internalObj.ShipToAddresses.Wrapped.AddWithoutSubmit(customerAddress);
                        }
                    }
                }
                finally
                {
                    internalObj.UseInternalStates = false;
                    internalObj.SuspendLazyLoading = false;
                }
                #endregion

                results = customerProfile;
            }
            return results;
        }

        /// <summary>
        /// Returns an empty list when the helper is null. Otherwise the list comes from a
        /// descendant search that finds ids elements at any depth in the reply.
        /// </summary>
        static private Object ParseGetCustomerProfileIdsResponse(CimLib cimLib, XPathHelper xpathHelper)
        {
            List<string> profileIds = new List<string>();
            if (xpathHelper != null)
            {
                profileIds = xpathHelper.GetStringListFromXPath("//cim:ids");
            }
            return profileIds;
        }

        /// <summary>
        /// Builds a CustomerAddress whose fields sit directly under nodeRoot, unlike a payment
        /// profile, where they are nested in billTo. It is used with a null parent for a standalone
        /// shipping-address reply and with the customer profile as parent for each shipToList
        /// entry. It returns null only when xpathHelper is null.
        /// </summary>
        static private CustomerAddress ParseCustomerAddressInternalNodes(
             CimLib cimLib,
             CimLibObjectBase parentProfile,
             XPathHelper xpathHelper, 
             XPathNavigator nodeRoot)
        {
            CustomerAddress customerAddress = null;
            if (xpathHelper != null)
            {
                customerAddress = new CustomerAddress(cimLib, parentProfile);
                CustomerAddressInternal internalObj = customerAddress.Wrapped;

                #region UseInternalStates
                try
                {
                    internalObj.UseInternalStates = true;

                    string customerAddressId = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:customerAddressId");
                    if (!String.IsNullOrEmpty(customerAddressId))
                    {                    
                        internalObj.Id = customerAddressId;
                    }
               
                    internalObj.FirstName = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:firstName");
                    internalObj.LastName = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:lastName");
                    internalObj.Company = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:company");
                    internalObj.StreetAddress = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:address");
                    internalObj.City = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:city");
                    internalObj.State = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:state");
                    internalObj.Zip = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:zip");
                    internalObj.Country = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:country");
                    internalObj.PhoneNumber = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:phoneNumber");
                    internalObj.FaxNumber = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, "cim:faxNumber");
                }
                finally
                {
                    internalObj.UseInternalStates = false;
                }
                #endregion
            }

            return customerAddress;
        }

        /// <summary>
        /// Returns null when the reply has no address element. Otherwise the address is parsed with
        /// no parent.
        /// </summary>
        static private Object ParseGetCustomerShippingAddressResponse(CimLib cimLib, XPathHelper xpathHelper)
        {
            Object results = null;
            if (xpathHelper != null)
            {
                XPathNavigator addressNode = xpathHelper.GetNavigatorFromXPath("/cim:address");
                if (addressNode != null)
                {
                    results = ParseCustomerAddressInternalNodes(cimLib, null, xpathHelper, addressNode);
                }
            }
            return results;
        }

        /// <summary>
        /// Same shape as the transaction parser, but it uses the four-argument DirectResponseData
        /// constructor. It returns null when directResponse is missing or empty.
        /// </summary>
        static private Object ParseValidateCustomerPaymentProfileResponse(CimLib cimLib, XPathHelper xpathHelper)
        {
            Object results = null;
            if (xpathHelper != null)
            {
                string directResponse = xpathHelper.GetNodeTextFromXPath("/cim:directResponse");
                if (!String.IsNullOrEmpty(directResponse))
                {
                    results = new DirectResponseData(cimLib, null, directResponse, false);
                }
            }
            return results;
        }


        /// <summary>
        /// Reads the text at xpath under nodeRoot and converts it with EnumHelper for the given
        /// property, returning an int for the caller to cast. Empty or missing text returns
        /// defaultValue without a lookup, and defaultValue is also passed to EnumHelper as its own
        /// fallback.
        /// </summary>
        static private int GetEnumValue(XPathNavigator nodeRoot, 
            XPathHelper xpathHelper, string xpath, PropertyId propertyId, int defaultValue)
        {
            int result = defaultValue;
            string enumText = XPathHelper.GetNodeTextFromXPath(nodeRoot, xpathHelper.NamespaceManager, xpath);
            if (!String.IsNullOrEmpty(enumText))
            {
                result = EnumHelper.GetEnumValueForText(propertyId, enumText, defaultValue);
            }
            return result;
        }


    }
}
