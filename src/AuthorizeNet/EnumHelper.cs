using System;
using System.Collections.Generic;
using PropertyId = BraneLia.CimLib.Common.PropertyId;

namespace BraneLia.CimLib.AuthorizeNet
{
    internal static class EnumHelper
    {
        /// <summary>
        /// Initializes the enum text maps.
        /// </summary>
        static EnumHelper()
        {
            CreateEnumTextMaps();
        }


        /// <summary>
        /// Returns the enum text map container.
        /// </summary>
        internal static EnumTextMaps TextMaps
        {
            get
            {
                return textMaps;
            }
        }

        /// <summary>
        /// Returns the XML text mapping based on an enum map.
        /// </summary>
        /// <param name="id">The id of the enum map.</param>
        /// <param name="enumValue">The enum value.</param>
        /// <returns>The string for the enm value.</returns>
        internal static string GetXmlTextForEnumValue(PropertyId id, int enumValue)
        {
            string returnValue = string.Empty;
            if ( textMaps != null && textMaps.ContainsKey( id ) )
            {
                EnumTextValues textValues = textMaps[id];
                if ( textValues != null && textValues.ContainsKey( enumValue ) )
                {
                    returnValue = textValues[enumValue];
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Returns the XML text for an extended amount type.
        /// </summary>
        /// <param name="amountType">The extended amount type.</param>
        /// <returns>The string for the extended amount type.</returns>
        internal static string GetXmlTextForExtendedAmountType(ExtendedAmountType amountType)
        {
            string returnValue = string.Empty;
            if ( extendedAmountTypeMap != null && extendedAmountTypeMap.ContainsKey( amountType ) )
            {
                returnValue = extendedAmountTypeMap[amountType];
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the XML text for a transaction type.
        /// </summary>
        /// <param name="transType">The transaction type.</param>
        /// <returns>The string for the transaction type.</returns>
        internal static string GetXmlTextForTransactionType(TransactionType transType)
        {
            string returnValue = string.Empty;
            if ( transactionTypeMap != null && transactionTypeMap.ContainsKey( transType ) )
            {
                returnValue = transactionTypeMap[transType];
            }

            return returnValue;
        }


        /// <summary>
        /// Returns the enum value for a mapping string based on a specified enum id.
        /// </summary>
        /// <param name="textValue">The string used to retrieve the enum value.</param>
        /// <param name="defaultValue">The default value if the string is not mapped, or if there is no mapping.</param>
        /// <returns>The enum value for the given string.  If the string is not mapped, the default value is returned.</returns>
        internal static int GetEnumValueForText(PropertyId id, string textValue, int defaultValue)
        {
            int returnValue = defaultValue;
            if ( textMaps != null && textMaps.ContainsKey( id ) )
            {
                EnumTextValues enumValues = textMaps[id];
                if ( enumValues != null && enumValues.ContainsValue( textValue ) )
                {
                    returnValue = enumValues.ReverseLookup( textValue );
                }
            }

            return returnValue;
        }


        /// <summary>
        /// Sets up the Text to Enum mapping variables.
        /// </summary>
        internal static void CreateEnumTextMaps()
        {
            if ( textMaps == null )
            {
                textMaps = new EnumTextMaps();
                EnumTextValues bankAccountTypes = new EnumTextValues();

                bankAccountTypes.Add( (int)BankAccountType.BusinessChecking, "businessChecking" );
                bankAccountTypes.Add( (int)BankAccountType.Checking, "checking" );
                bankAccountTypes.Add( (int)BankAccountType.Savings, "savings" );
                textMaps.Add( PropertyId.PaymentProfile_BankAccountType, bankAccountTypes );

                EnumTextValues eCheckTypes = new EnumTextValues();
                eCheckTypes.Add( (int)ECheckType.CCD, "CCD" );
                eCheckTypes.Add( (int)ECheckType.PPD, "PPD" );
                eCheckTypes.Add( (int)ECheckType.WEB, "WEB" );
                textMaps.Add( PropertyId.PaymentProfile_ECheckType, eCheckTypes );

                EnumTextValues customerTypes = new EnumTextValues();
                customerTypes.Add( (int)CustomerType.Business, "business" );
                customerTypes.Add( (int)CustomerType.Individual, "individual" );
                textMaps.Add( PropertyId.PaymentProfile_CustomerType, customerTypes );

                EnumTextValues validationModes = new EnumTextValues();
                validationModes.Add( (int)ValidationMode.liveMode, "liveMode" );
                validationModes.Add( (int)ValidationMode.testMode, "testMode" );
                validationModes.Add( (int)ValidationMode.None, "none" );
                textMaps.Add( PropertyId.CustomerProfile_ValidationMode, validationModes );
                textMaps.Add( PropertyId.PaymentProfile_ValidationMode, validationModes );
                textMaps.Add( PropertyId.ValidatePaymentProfile_validationMode, validationModes );
            }

            if ( extendedAmountTypeMap == null )
            {
                extendedAmountTypeMap = new Dictionary<ExtendedAmountType, string>();
                extendedAmountTypeMap.Add( ExtendedAmountType.Duty, "duty" );
                extendedAmountTypeMap.Add( ExtendedAmountType.Freight, "freight" );
                extendedAmountTypeMap.Add( ExtendedAmountType.Tax, "tax" );
            }

            if ( transactionTypeMap == null )
            {
                transactionTypeMap = new Dictionary<TransactionType, string>();
                transactionTypeMap.Add( TransactionType.AuthorizeAndCapture, "profileTransAuthCapture" );
                transactionTypeMap.Add( TransactionType.AuthorizeOnly, "profileTransAuthorizeOnly" );
                transactionTypeMap.Add( TransactionType.CaptureOnly, "profileTransCaptureOnly" );
                transactionTypeMap.Add( TransactionType.PriorAuthorizedCapture, "profileTransPriorAuthCapture" );
                transactionTypeMap.Add( TransactionType.Refund, "profileTransRefund" );
                transactionTypeMap.Add( TransactionType.Void, "profileTransVoid" );
            }
        }


        private static EnumTextMaps textMaps = null;
        private static Dictionary<ExtendedAmountType, string> extendedAmountTypeMap = null;
        private static Dictionary<TransactionType, string> transactionTypeMap = null;
    }
}
