/*
 * Parses a gateway's delimited transaction response into named fields and derives an outcome from
 * it. A constructor that receives response text splits it into tokens. It uses either a small
 * state machine for bar-encapsulated fields or a plain comma split. It then maps each token by
 * position onto a shared static list of field names, naming surplus tokens Custom1, Custom2 and so
 * on. After mapping, the reason, approval and transaction fields are copied out, and the response
 * code is turned into a result and an error flag. ValidateHash later recomputes an MD5 digest from
 * a caller-supplied key, the library's API login, the transaction ID and the amount, and compares
 * it with the response's hash field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;


namespace BraneLia.CimLib.Internal
{
    internal class DirectResponseDataInternal : CimLibObjectInternalBase
    {
        #region Private Data Members
        /// <summary>
        /// States of the tokenizer in NextToken. EndToken stops the scan for one field, and ERROR
        /// has no case of its own, so once it is entered the remaining characters are read but
        /// never added.
        /// </summary>
        private enum LexState { NoState, InToken, Escaped, EndToken, ERROR };
        /// <summary>
        /// Position-ordered field names shared by every instance: the Nth token of a response is
        /// stored under the Nth name. The list is filled once by InitializeResponseValueNames and
        /// only read afterwards.
        /// </summary>
        private static List<string>         valueNames;
        private static readonly object      valueNamesLock = new object();
        private String                      responseText;
        /// <summary>
        /// Maps each field name to its token text. Every value stored here is a string even though
        /// the type is Object, which is why readers cast with (string).
        /// </summary>
        private Dictionary<String, Object>  values;
        private bool                        errorsOccurred;
        private GatewayResponseResultCode   result;
        private string                      reasonCode;
        private string                      reasonText;
        private string                      approvalCode;
        private string                      transactionID;
        /// <summary>
        /// True when each field is wrapped in '|' characters and fields are separated by commas;
        /// false selects a plain comma split. It defaults to true, so the four-argument constructor
        /// parses with bars.
        /// </summary>
        private bool                        hasEncapsulatorChar = true;
        #endregion

        #region Construction
        /// <summary>
        /// Builds an empty instance with no tokens, an Unknown result, and reason, approval and
        /// transaction fields left null. It also ensures the shared name list exists, which the
        /// parsing constructors rely on because they chain through here first.
        /// </summary>
        internal DirectResponseDataInternal(
            DirectResponseData      wrapper, 
            CimLibInternal          cimLib, 
            ICimLibObjectInternal   parent)
            : base(wrapper, CimLibObjectType.DirectResponseData, cimLib, parent)
        {
            responseText = String.Empty;
            values = new Dictionary<String, Object>();
            InitializeResponseValueNames();
            errorsOccurred = false;
            result = GatewayResponseResultCode.Unknown;
        }

        internal DirectResponseDataInternal(
            DirectResponseData      wrapper,
            CimLibInternal          cimLibInternal, 
            ICimLibObjectInternal   parent, 
            String                  responseText)
            : this(wrapper, cimLibInternal, parent, responseText, true)
        {
        }

        /// <summary>
        /// The chained constructor runs first, so the name list is ready. The encapsulation flag
        /// and the text must then be set before ParseResponse, because tokenizing reads both.
        /// </summary>
        internal DirectResponseDataInternal(
            DirectResponseData      wrapper, 
            CimLibInternal          cimLibInternal, 
            ICimLibObjectInternal   parent, 
            String                  responseText,
            bool                    hasEncapsulatorChar)
            : this(wrapper, cimLibInternal, parent)
        {
            this.hasEncapsulatorChar = hasEncapsulatorChar;
            this.responseText = responseText;
            ParseResponse();
        }

        #endregion

        #region Public Properties
        public bool ErrorsOccurred
        {
            get { return errorsOccurred; }
        }

        public GatewayResponseResultCode Result
        {
            get { return result; }
        }

        public string ReasonCode
        {
            get { return reasonCode; }
        }

        public string ReasonText
        {
            get { return reasonText; }
        }

        public string ApprovalCode
        {
            get { return approvalCode; }
        }

        public string TransactionId
        {
            get { return transactionID; }
        }


        /// <summary>
        /// Returns the same dictionary the parser fills, not a copy, so a caller's edits change
        /// what ValidateHash later reads.
        /// </summary>
        public Dictionary<String, Object> Values
        {
            get { return values; }
        }

        public string ResponseText
        {
            get { return responseText; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only the AuthorizeNetMD5 hash type is computed; any other type returns NotSupported
        /// without looking at the response.
        /// </summary>
        public DirectResponseHashResult ValidateHash(DirectResponseHashType hashType, String hashKey)
        {
            if (DirectResponseHashType.AuthorizeNetMD5 == hashType)
            {
                return ValidateMD5Hash(hashType, hashKey);
            }

            return DirectResponseHashResult.NotSupported;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Assigns names by position. With 68 names defined, a response of 70 tokens stores its
        /// last two tokens as Custom1 and Custom2. The response must hold enough tokens to reach
        /// every index read after the loop, or the dictionary lookup throws KeyNotFoundException.
        /// </summary>
        private void ParseResponse()
        {
            int valueNameIndex = 0;
            int customNameIndex = 1;
            // Clearing first keeps values.Add from throwing on a repeated key if the same
            // dictionary is parsed into again.
            values.Clear();

            List<String> tokens = TokenizeResponseText();

            String valueName;

            foreach (String token in tokens)
            {
                valueName = String.Empty;

                if (valueNameIndex < valueNames.Count)
                {
                    valueName = valueNames[valueNameIndex++];
                }
                else
                {
                    valueName = String.Format("Custom{0}", customNameIndex++);
                }

                values.Add(valueName, token);
            }

            reasonCode = (string)values[valueNames[TransactionResponseIndex.ReasonCode]];
            reasonText = (string)values[valueNames[TransactionResponseIndex.ReasonText]];
            approvalCode = (string)values[valueNames[TransactionResponseIndex.ApprovalCode]];
            transactionID = (string)values[valueNames[TransactionResponseIndex.TransactionID]];

            // The result and the error flag come only from the response code field; see
            // ProcessResponseCode.
            ProcessResponseCode((string)values[valueNames[TransactionResponseIndex.Code]]);
        }

        /// <summary>
        /// Produces tokens in response order. In bar mode, NextToken is called until it returns
        /// null, which happens only once the read position has reached the end of the text.
        /// </summary>
        private List<String> TokenizeResponseText()
        {
            List<String> tokens = new List<String>();

            if (hasEncapsulatorChar)
            {
                // Tokenize the response document
                String currentToken;
                int currentIndex = 0;
                char[] chars = responseText.ToCharArray();

                do
                {
                    currentToken = NextToken(chars, ref currentIndex);

                    if (null != currentToken)
                    {
                        tokens.Add(currentToken);
                    }
                }
                while (null != currentToken);            
            }
            else
            {
                // StringSplitOptions.None keeps empty fields, so "1,,3" gives three tokens and
                // later fields keep their positions.
                string[] tokenArray = responseText.Split(new char[] { ',' }, StringSplitOptions.None);

                tokens.AddRange(tokenArray);
            }

            return tokens;
        }

        /// <summary>
        /// Reads one field starting at startIndex and advances startIndex past the characters
        /// consumed. Trace for |1|,|2|: the first call reads the opening bar, the 1 and the closing
        /// bar, returns "1" and leaves startIndex at 3. The second call skips the comma, returns
        /// "2" and leaves startIndex at 7. The third call sees 7 &gt;= 7 and returns null.
        /// </summary>
        private String NextToken(char[] input, ref int startIndex)
        {
            // Tokenizer using a simple FA with escaped character and delimiter support

            if (startIndex >= input.Length)
            {
                return null;
            }

            int currentIndex = startIndex;
            StringBuilder   token = new StringBuilder();
            LexState        state = LexState.NoState;

            for (int i = startIndex; i < input.Length; i++)
            {
                // currentIndex is one past the character just read, so when a closing bar ends the
                // loop, the next call resumes right after it.
                currentIndex = i + 1;

                char currentChar = input[i];

                switch (state)
                {
                    case LexState.NoState:
                        switch (currentChar)
                        {
                            // Commas between fields are skipped while waiting for an opening bar.
                            case ',':
                                state = LexState.NoState;
                                break;

                            case '|':
                                state = LexState.InToken;
                                break;
                                
                            // Any other character outside a field, such as a space, moves to
                            // ERROR. The rest of the text is then consumed and an empty token is
                            // returned, so the following call returns null.
                            default:
                                state = LexState.ERROR;
                                break;
                        }

                        break;

                    case LexState.InToken:
                        switch (currentChar)
                        {
                            // A backslash escapes the next character, and only a bar or another
                            // backslash may follow, so \| yields a literal bar inside a field.
                            case '\\':
                                state = LexState.Escaped;
                                break;

                            case '|':
                                state = LexState.EndToken;
                                break;

                            default:
                                token.Append(currentChar);
                                break;
                        }

                        break;

                    case LexState.Escaped:
                        switch (currentChar)
                        {
                            case '\\' :
                            case '|' :
                                token.Append(currentChar);
                                state = LexState.InToken;
                                break;

                            // Any other escaped character moves to ERROR: the characters collected
                            // so far are returned as the token, and the remaining text is skipped.
                            default:
                                state = LexState.ERROR;
                                break;
                        }

                        break;
                }

                if (LexState.EndToken == state)
                {
                    break;
                }
            }

            // If the input ends inside a field without a closing bar, the collected characters are
            // still returned as a token, and the next call returns null.
            startIndex = currentIndex;

            return token.ToString();
        }

        /// <summary>
        /// Maps the numeric code to a result. Codes 1 (Success) and 4 (Pending) clear the error
        /// flag, while 2 (Declined) and 3 (Error) set it. Any other number, non-numeric text, or
        /// null or empty text gives Unknown with the error flag set.
        /// </summary>
        private void ProcessResponseCode(String responseCodeText)
        {
            if (!String.IsNullOrEmpty(responseCodeText))
            {
                int code;

                if(int.TryParse(responseCodeText, out code))
                {
                    switch (code)
                    {
                        case TransactionResponseCodes.Approved : // 1 = Approved
                            errorsOccurred = false;
                            result = GatewayResponseResultCode.Success;
                            break;

                        case TransactionResponseCodes.Declined : // 2 = Declined
                            errorsOccurred = true;
                            result = GatewayResponseResultCode.Declined;
                            break;
                
                        case TransactionResponseCodes.Error : // 3 = Error
                            errorsOccurred = true;
                            result = GatewayResponseResultCode.Error;
                            break;

                        case TransactionResponseCodes.Pending : // 4 = Held for Review
                            errorsOccurred = false;
                            result = GatewayResponseResultCode.Pending;
                            break;

                        default: // default = Unknown
                            errorsOccurred = true;
                            result = GatewayResponseResultCode.Unknown;
                            break;
                    }
                }
                else
                {
                    errorsOccurred = true;
                    result = GatewayResponseResultCode.Unknown;
                }
            }
            else 
            {
                errorsOccurred = true;
                result = GatewayResponseResultCode.Unknown;
            }
        }

        /// <summary>
        /// Starts from NoneReturned, which is kept when the response carried no hash. Once a hash
        /// is present, the result is NoMatch unless the recomputed digest matches.
        /// </summary>
        private DirectResponseHashResult ValidateMD5Hash(DirectResponseHashType hashType, String hashKey)
        {
            DirectResponseHashResult    result = DirectResponseHashResult.NoneReturned;
            String receivedHash = (String)values[valueNames[TransactionResponseIndex.MD5Hash]];

            if (!String.IsNullOrEmpty(receivedHash))
            {
                String amount = (String)values[valueNames[TransactionResponseIndex.Amount]];
                // The digest input is the plain concatenation of key, API login, transaction ID
                // and amount text with no separators, so the amount text must be exactly as the
                // response gave it.
                String textToHash = String.Format("{0}{1}{2}{3}", hashKey, cimLibInternal.ApiLogin, transactionID, amount);

                result = DirectResponseHashResult.NoMatch;

                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

                UTF8Encoding ByteConverter = new UTF8Encoding();

                // The text is encoded as UTF-8 before hashing, and MD5 yields 16 bytes.
                byte[] hashBytes = md5.ComputeHash(ByteConverter.GetBytes(textToHash));

                StringBuilder builder = new StringBuilder();

                for (int i = 0; i < hashBytes.Length; i++)
                {
                    // X2 writes each byte as two uppercase hex digits, so the 16 bytes become a
                    // 32-character string.
                    builder.Append(hashBytes[i].ToString("X2"));
                }

                // The true ignoreCase argument lets a lowercase hex hash from the response still
                // match.
                if (0 == String.Compare(receivedHash, builder.ToString(), true))
                {
                    result = DirectResponseHashResult.Success;
                }
            }

            return result;
        }


        /// <summary>
        /// Fills the shared name list on first use; later calls find it non-null and leave it
        /// unchanged. The order of the names is the response's field order, so inserting or
        /// removing one shifts every later field to a different name.
        /// </summary>
        private static void InitializeResponseValueNames()
        {
            // The lock keeps another thread from seeing the list before it is filled.
            lock (valueNamesLock)
            if (null == valueNames)
            {
                valueNames = new List<string>();
                valueNames.Add("ResponseCode");
                valueNames.Add("ResponseSubcode");
                valueNames.Add("ResponseReasonCode");
                valueNames.Add("ResponseReasonText");
                valueNames.Add("ApprovalCode");
                valueNames.Add("AVSResultCode");
                valueNames.Add("TransactionID");
                valueNames.Add("InvoiceNumber");
                valueNames.Add("Description");
                valueNames.Add("Amount");
                valueNames.Add("Method");
                valueNames.Add("TransactionType");
                valueNames.Add("CustomerID");
                valueNames.Add("CardholderFirstName");
                valueNames.Add("CardholderLastName");
                valueNames.Add("Company");
                valueNames.Add("BillingAddress");
                valueNames.Add("City");
                valueNames.Add("State");
                valueNames.Add("Zip");
                valueNames.Add("Country");
                valueNames.Add("Phone");
                valueNames.Add("Fax");
                valueNames.Add("Email");
                valueNames.Add("ShipToFirstName");
                valueNames.Add("ShipToLastName");
                valueNames.Add("ShipToCompany");
                valueNames.Add("ShipToAddress");
                valueNames.Add("ShipToCity");
                valueNames.Add("ShipToState");
                valueNames.Add("ShipToZip");
                valueNames.Add("ShipToCountry");
                valueNames.Add("TaxAmount");
                valueNames.Add("DutyAmount");
                valueNames.Add("FreightAmount");
                valueNames.Add("TaxExemptFlag");
                valueNames.Add("PONumber");
                valueNames.Add("MD5Hash");
                valueNames.Add("CardCode");
                valueNames.Add("CAVVResponseCode");
                valueNames.Add("Reserved1");
                valueNames.Add("Reserved2");
                valueNames.Add("Reserved3");
                valueNames.Add("Reserved4");
                valueNames.Add("Reserved5");
                valueNames.Add("Reserved6");
                valueNames.Add("Reserved7");
                valueNames.Add("Reserved8");
                valueNames.Add("Reserved9");
                valueNames.Add("Reserved10");
                valueNames.Add("Reserved11");
                valueNames.Add("Reserved12");
                valueNames.Add("Reserved13");
                valueNames.Add("Reserved14");
                valueNames.Add("Reserved15");
                valueNames.Add("Reserved16");
                valueNames.Add("Reserved17");
                valueNames.Add("Reserved18");
                valueNames.Add("Reserved19");
                valueNames.Add("Reserved20");
                valueNames.Add("Reserved21");
                valueNames.Add("Reserved22");
                valueNames.Add("Reserved23");
                valueNames.Add("Reserved24");
                valueNames.Add("Reserved25");
                valueNames.Add("Reserved26");
                valueNames.Add("Reserved27");
                valueNames.Add("Reserved28");
            }
        }
        #endregion
    }
}
