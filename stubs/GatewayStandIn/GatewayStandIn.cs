// A local stand-in for the payment gateway's customer-information API, for tests and the example.
// Not the real gateway. Loopback only, records in memory; replies follow shared/PROTOCOL.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace BraneLia.CimLib.Stubs
{
    /// <summary>Serves the gateway's XML API over HTTP on a loopback port from an in-memory store.</summary>
    public class GatewayStandIn : IDisposable
    {
        private const string TestGatewayPrefix = "https://apitest.authorize.net/";
        private const string Approved = "This transaction has been approved.";
        private const string ProfileId = "customerProfileId", PaymentId = "customerPaymentProfileId", AddressId = "customerAddressId";
        private static readonly XNamespace Ns = "AnetApi/xml/v1/schema/AnetApiSchema.xsd";
        private static readonly string[] AddressFields =
            { "firstName", "lastName", "company", "address", "city", "state", "zip", "country", "phoneNumber", "faxNumber" };
        private static readonly string[] ProfileFields = { "merchantCustomerId", "description", "email" };
        private static readonly Dictionary<string, string> TransactionTypes = new Dictionary<string, string>
        {
            { "profileTransAuthCapture", "auth_capture" }, { "profileTransAuthOnly", "auth_only" },
            { "profileTransCaptureOnly", "capture_only" }, { "profileTransPriorAuthCapture", "prior_auth_capture" },
            { "profileTransRefund", "credit" }, { "profileTransVoid", "void" },
        };

        private static readonly object routeLock = new object();
        private static volatile GatewayStandIn current;
        private static bool prefixRegistered;

        /// <summary>Plain trees (no namespace): profile{customerProfileId, merchantCustomerId, description,
        /// email, paymentProfiles{customerPaymentProfileId, ...}*, shipToList{customerAddressId, ...}*}*.</summary>
        private readonly XElement store = new XElement("store");
        private long lastId = 1000;
        private volatile HttpListener listener;
        private Thread worker;

        /// <summary>Creates a stopped stand-in; the hash key (may be empty) signs direct responses.</summary>
        public GatewayStandIn(string hashKey)
        {
            HashKey = hashKey ?? string.Empty;
        }

        /// <summary>The MD5 hash key put in front of the hashed text of direct response field 37.</summary>
        public string HashKey { get; set; }

        /// <summary>The loopback base address, set by <see cref="Start"/>.</summary>
        public Uri Url { get; private set; }

        /// <summary>Starts listening on a free loopback port and serving on a background thread.</summary>
        public void Start()
        {
            if (listener != null)
                throw new InvalidOperationException("The stand-in is already running.");

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Url = new Uri("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
            listener = new HttpListener();
            listener.Prefixes.Add(Url.ToString());
            listener.Start();
            worker = new Thread(Serve) { IsBackground = true, Name = "GatewayStandIn" };
            worker.Start(listener);
        }

        /// <summary>
        /// Sends every WebRequest for the test gateway to this stand-in (same path); call after Start.
        /// The prefix is registered once per process and routes to the stand-in that called this last.
        /// </summary>
        public void RouteTestGateway()
        {
            lock (routeLock)
            {
                current = this;
                if (!prefixRegistered && !(prefixRegistered = WebRequest.RegisterPrefix(TestGatewayPrefix, new LoopbackCreator())))
                    throw new InvalidOperationException("Other code has already registered " + TestGatewayPrefix);
            }
        }

        /// <summary>Stops listening; test gateway requests then fail until another stand-in routes.</summary>
        public void Stop()
        {
            lock (routeLock)
            {
                if (current == this)
                    current = null;
            }

            HttpListener stopping = listener;
            listener = null;
            if (stopping != null)
            {
                stopping.Close();
                worker.Join(5000);
            }
        }

        /// <summary>Same as <see cref="Stop"/>.</summary>
        public void Dispose() => Stop();

        private sealed class LoopbackCreator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                Uri target = current?.Url ?? throw new InvalidOperationException("No gateway stand-in is running to take " + uri);
                return WebRequest.CreateDefault(new Uri(target, uri.PathAndQuery));
            }
        }

        private sealed class Fault : Exception
        {
            public readonly string Code;

            public Fault(string code, string text) : base(text) => Code = code;
        }

        private void Serve(object state)
        {
            HttpListener serving = (HttpListener)state;
            while (listener == serving) // Stop clears the field first (Mono keeps IsListening true after Close).
            {
                HttpListenerContext context = null;
                try
                {
                    context = serving.GetContext(); // Throws once Stop has closed the listener.
                    Answer(context);
                }
                catch (Exception)
                {
                    context?.Response.Abort();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            XElement reply;
            try
            {
                XElement request = XDocument.Load(context.Request.InputStream).Root;
                lock (store)
                    reply = Reply(request);
            }
            catch (XmlException e)
            {
                reply = Envelope("ErrorResponse", "", "E00003", e.Message, null);
            }

            MemoryStream buffer = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                new XDocument(reply).Save(writer);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = buffer.Length;
            buffer.WriteTo(context.Response.OutputStream);
            context.Response.Close();
        }

        private static XElement Envelope(string root, string refId, string code, string text, List<object> payload)
        {
            return new XElement(Ns + root,
                refId == "" ? null : new XElement(Ns + "refId", refId),
                new XElement(Ns + "messages",
                    new XElement(Ns + "resultCode", code.StartsWith("E", StringComparison.Ordinal) ? "Error" : "Ok"),
                    new XElement(Ns + "message", new XElement(Ns + "code", code), new XElement(Ns + "text", text))),
                payload);
        }

        /// <summary>Answers one request; on a Fault, what is already in the payload is still sent.</summary>
        private XElement Reply(XElement request)
        {
            string name = request.Name.LocalName;
            string root = name.EndsWith("Request", StringComparison.Ordinal) ? name.Substring(0, name.Length - 7) + "Response" : "ErrorResponse";
            List<object> payload = new List<object>();
            string code = "I00001", text = "Successful.";
            try
            {
                string login = Text(request, "merchantAuthentication", "name");
                // Any non-empty name and transactionKey pass here, unlike the gateway, which
                // answers E00007 unless they match a merchant account.
                if (login == "" || Text(request, "merchantAuthentication", "transactionKey") == "")
                    throw new Fault("E00007", "User authentication failed due to invalid authentication values.");
                Dispatch(name, request, login, payload);
            }
            catch (Fault e)
            {
                code = e.Code;
                text = e.Message;
            }
            return Envelope(root, Text(request, "refId"), code, text, payload);
        }

        private void Dispatch(string name, XElement request, string login, List<object> payload)
        {
            XElement profile, source, stored;
            string mode = Text(request, "validationMode");
            switch (name)
            {
                case "createCustomerProfileRequest":
                    source = Child(request, "profile");
                    RequireProfileFields(source);
                    source.Elements().Where(e => e.Name.LocalName == "paymentProfiles").ToList().ForEach(RequirePayment);
                    // All logins share one store, so a record made under one login can be read,
                    // changed or deleted under another, unlike the gateway, which keeps each
                    // merchant's profiles apart.
                    store.Add(profile = Identify(Plain(source, "profile"), ProfileId));
                    payload.Add(new XElement(Ns + ProfileId, Text(profile, ProfileId)));
                    payload.Add(new XElement(Ns + "customerPaymentProfileIdList", profile.Elements("paymentProfiles").Select(p => Numeric(Identify(p, PaymentId), PaymentId))));
                    payload.Add(new XElement(Ns + "customerShippingAddressIdList", profile.Elements("shipToList").Select(a => Numeric(Identify(a, AddressId), AddressId))));
                    if (Validating(mode))
                        payload.Add(new XElement(Ns + "validationDirectResponseList",
                            profile.Elements("paymentProfiles").Select(p => new XElement(Ns + "string", Validation(login, profile, p, null, mode)))));
                    break;
                case "getCustomerProfileRequest":
                    payload.Add(Out(FindProfile(request), null));
                    break;
                case "getCustomerProfileIdsRequest":
                    // This lists every stored profile whatever the login, unlike the gateway,
                    // which gives only the calling merchant's profile ids.
                    payload.Add(new XElement(Ns + "ids", store.Elements().Select(p => Numeric(p, ProfileId))));
                    break;
                case "updateCustomerProfileRequest":
                    source = Child(request, "profile");
                    profile = FindProfile(source);
                    RequireProfileFields(source);
                    profile.Elements().Where(e => ProfileFields.Contains(e.Name.LocalName)).Remove();
                    profile.Element(ProfileId).AddAfterSelf(Plain(source, null).Elements().Where(e => ProfileFields.Contains(e.Name.LocalName)));
                    break;
                case "deleteCustomerProfileRequest":
                    FindProfile(request).Remove();
                    break;
                case "createCustomerPaymentProfileRequest":
                    profile = FindProfile(request);
                    source = Child(request, "paymentProfile");
                    RequirePayment(source);
                    stored = Identify(Plain(source, "paymentProfiles"), PaymentId);
                    profile.Add(stored);
                    payload.Add(new XElement(Ns + PaymentId, Text(stored, PaymentId)));
                    // The library does not write validationMode here today; it is honoured when sent.
                    if (Validating(mode))
                        payload.Add(new XElement(Ns + "validationDirectResponse", Validation(login, profile, stored, null, mode)));
                    break;
                case "getCustomerPaymentProfileRequest":
                    payload.Add(Out(FindPayment(FindProfile(request), request), "paymentProfile"));
                    break;
                case "updateCustomerPaymentProfileRequest":
                    source = Child(request, "paymentProfile");
                    UpdatePayment(FindPayment(FindProfile(request), source), source);
                    break;
                case "deleteCustomerPaymentProfileRequest":
                    FindPayment(FindProfile(request), request).Remove();
                    break;
                case "validateCustomerPaymentProfileRequest":
                    profile = FindProfile(request);
                    stored = FindPayment(profile, request);
                    XElement ship = FindAddress(profile, request, "customerShippingAddressId", true);
                    if (!Validating(mode))
                        throw new Fault("E00003", "validationMode must be liveMode or testMode.");
                    payload.Add(new XElement(Ns + "directResponse", Validation(login, profile, stored, ship, mode)));
                    break;
                case "createCustomerShippingAddressRequest":
                    profile = FindProfile(request);
                    stored = Identify(Plain(Child(request, "address") ?? throw Missing("address"), "shipToList"), AddressId);
                    profile.Add(stored);
                    payload.Add(new XElement(Ns + AddressId, Text(stored, AddressId)));
                    break;
                case "getCustomerShippingAddressRequest":
                    payload.Add(Out(FindAddress(FindProfile(request), request, AddressId), "address"));
                    break;
                case "updateCustomerShippingAddressRequest":
                    source = Child(request, "address") ?? throw Missing("address");
                    stored = FindAddress(FindProfile(request), source, AddressId);
                    stored.ReplaceWith(Identify(Plain(source, "shipToList"), AddressId, Text(stored, AddressId)));
                    break;
                case "deleteCustomerShippingAddressRequest":
                    FindAddress(FindProfile(request), request, AddressId).Remove();
                    break;
                case "createCustomerProfileTransactionRequest":
                    Transact(request, login, payload);
                    break;
                default:
                    throw new Fault("E00004", "The name of the requested API method is invalid.");
            }
        }

        /// <summary>Replaces a payment profile; a masked value sent back (XXXX1234, XXXX) or a missing
        /// payment keeps the stored one.</summary>
        private void UpdatePayment(XElement old, XElement source)
        {
            XElement fresh = Identify(Plain(source, "paymentProfiles"), PaymentId, Text(old, PaymentId));
            XElement oldPayment = old.Element("payment"), newPayment = fresh.Element("payment");
            if (newPayment == null)
                fresh.Add(oldPayment);
            else
                foreach (XElement leaf in newPayment.Descendants().Where(d => !d.HasElements && d.Value.StartsWith("XXXX", StringComparison.Ordinal)))
                    leaf.Value = oldPayment?.Element(leaf.Parent.Name)?.Element(leaf.Name)?.Value
                        ?? throw new Fault("E00003", "The masked " + leaf.Name + " has no stored value to keep.");
            old.ReplaceWith(fresh);
        }

        /// <summary>A plain (not encapsulated) auth_only direct response: liveMode authorises 0.01 under a
        /// new transaction id, testMode only checks (0.00, id 0).</summary>
        private string Validation(string login, XElement profile, XElement payment, XElement ship, string mode)
        {
            bool live = mode == "liveMode";
            string transactionId = live ? NextId() : "0";
            string[] f = Fields(login, profile, payment, ship, transactionId, live ? "0.01" : "0.00");
            // Every validation here is approved without checking the card or bank details, unlike
            // the gateway, which can decline a payment profile it cannot verify.
            f[0] = f[2] = "1";
            f[3] = Approved;
            f[4] = live ? f[37].Substring(0, 6) : "000000";
            f[11] = "auth_only";
            return string.Join(",", f);
        }

        /// <summary>
        /// Runs a profile transaction. A missing amount (but for a void) gives E00003. An amount that
        /// is not positive gives response code 3 with resultCode Error (E00027) and the direct response
        /// still in the reply: the library flags the E code as an error (throws or records a
        /// GatewayError holding the response) and the response still carries the parsed direct response.
        /// </summary>
        private void Transact(XElement request, string login, List<object> payload)
        {
            XElement tx = Child(request, "transaction")?.Elements().FirstOrDefault();
            if (tx == null || !TransactionTypes.TryGetValue(tx.Name.LocalName, out string type))
                throw new Fault("E00003", "The transaction must hold a profileTrans... element.");

            XElement profile = FindProfile(tx);
            XElement payment = FindPayment(profile, tx);
            XElement ship = FindAddress(profile, tx, AddressId, true);
            string amount = Text(tx, "amount");
            if (amount == "" && type != "void")
                throw Missing("amount");

            bool valid = amount == "" || (decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value) && value > 0);
            string transactionId = valid ? NextId() : "0";
            string[] f = Fields(login, profile, payment, ship, transactionId, amount);
            // Only the amount decides approval here: any stored payment with a positive amount is
            // approved, unlike the gateway, which can also decline the card or account.
            f[0] = valid ? "1" : "3";
            f[2] = valid ? "1" : "5";
            f[3] = valid ? Approved : "A valid amount is required.";
            f[4] = !valid ? "" : Text(tx, "approvalCode") != "" ? Text(tx, "approvalCode") : f[37].Substring(0, 6);
            f[7] = Text(tx, "order", "invoiceNumber");
            f[8] = Text(tx, "order", "description");
            f[11] = type;
            f[32] = Text(tx, "tax", "amount");
            f[33] = Text(tx, "duty", "amount");
            f[34] = Text(tx, "shipping", "amount");
            f[35] = Text(tx, "taxExempt");
            f[36] = Text(tx, "order", "purchaseOrderNumber");
            // Any card code that is sent gives M here without being checked, unlike the gateway,
            // which compares it with the card and can answer that it does not match.
            f[38] = valid && Text(tx, "cardCode") != "" ? "M" : "";

            // extraOptions: the delimiter settings, and custom fields echoed after field 67.
            string delimiter = ",", encapsulator = "|";
            List<string> custom = new List<string>();
            foreach (string pair in Text(request, "extraOptions").Split('&').Where(p => p != ""))
            {
                int equals = pair.IndexOf('=');
                string key = equals < 0 ? pair : pair.Substring(0, equals);
                string text = equals < 0 ? "" : Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
                if (key == "x_delim_char")
                    delimiter = text == "" ? "," : text;
                else if (key == "x_encap_char")
                    encapsulator = text;
                else if (key != "x_duplicate_window" && key != "x_delim_data")
                    custom.Add(text);
            }

            string response = string.Join(delimiter, f.Concat(custom).Select(v => encapsulator
                + (encapsulator == "" ? v : v.Replace("\\", "\\\\").Replace(encapsulator, "\\" + encapsulator)) + encapsulator));
            payload.Add(new XElement(Ns + "directResponse", response));
            if (!valid)
                throw new Fault("E00027", "The transaction was unsuccessful.");
        }

        /// <summary>The 68 fixed direct response fields (0-67), filled with what the records give.</summary>
        private string[] Fields(string login, XElement profile, XElement payment, XElement ship, string transactionId, string amount)
        {
            string[] f = Enumerable.Repeat("", 68).ToArray();
            f[1] = "1";
            f[5] = "Y";
            f[6] = transactionId;
            f[9] = amount;
            f[10] = payment.Element("payment")?.Element("bankAccount") != null ? "ECHECK" : "CC";
            f[12] = Text(profile, "merchantCustomerId");
            for (int i = 0; i < 10; i++)
                f[13 + i] = Text(payment, "billTo", AddressFields[i]);
            f[23] = Text(profile, "email");
            for (int i = 0; i < 8; i++)
                f[24 + i] = Text(ship, AddressFields[i]);
            using (MD5 md5 = MD5.Create())
                f[37] = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(HashKey + login + transactionId + amount)).Select(b => b.ToString("X2")));
            return f;
        }

        /// <summary>A stored tree in the reply namespace, card, routing and account numbers masked.</summary>
        private static XElement Out(XElement stored, string name)
        {
            string local = stored.Name.LocalName, value = stored.Value;
            if (local == "expirationDate")
                value = "XXXX";
            else if ((local == "cardNumber" || local == "routingNumber" || local == "accountNumber") && value.Length >= 4)
                value = "XXXX" + value.Substring(value.Length - 4);
            return new XElement(Ns + (name ?? local), stored.HasElements ? (object)stored.Elements().Select(c => Out(c, null)) : value);
        }

        /// <summary>Copies a tree by local names, values trimmed, empty leaves dropped, dates of birth yyyy-MM-dd.</summary>
        private static XElement Plain(XElement source, string name)
        {
            XElement copy = new XElement(name ?? source.Name.LocalName);
            if (source.HasElements)
                copy.Add(source.Elements().Select(c => Plain(c, null)).Where(c => c.HasElements || c.Value != ""));
            else if (copy.Name == "dateOfBirth" && DateTime.TryParse(source.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                copy.Value = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            else
                copy.Value = source.Value.Trim();
            return copy;
        }

        /// <summary>Puts the given id, or a new one, first in a stored tree in place of any sent.</summary>
        private XElement Identify(XElement stored, string idName, string id = null)
        {
            stored.Elements(idName).Remove();
            stored.AddFirst(new XElement(idName, id ?? NextId()));
            return stored;
        }

        private static void RequireProfileFields(XElement source)
        {
            if (ProfileFields.All(n => Text(source, n) == ""))
                throw new Fault("E00003", "One of merchantCustomerId, description or email must have a value.");
        }

        private static void RequirePayment(XElement paymentProfile)
        {
            if (Child(paymentProfile, "payment")?.HasElements != true)
                throw new Fault("E00003", "A payment profile needs payment (creditCard or bankAccount).");
        }

        private static bool Validating(string mode) => mode == "liveMode" || mode == "testMode";

        private XElement FindProfile(XElement parent) => Find(store, "profile", ProfileId, Required(parent, ProfileId));

        private static XElement FindPayment(XElement profile, XElement parent) =>
            Find(profile, "paymentProfiles", PaymentId, Required(parent, PaymentId));

        private static XElement FindAddress(XElement profile, XElement parent, string idName, bool optional = false) =>
            optional && Text(parent, idName) == "" ? null : Find(profile, "shipToList", AddressId, Required(parent, idName));

        private static XElement Find(XElement parent, string name, string idName, string id) =>
            parent.Elements(name).FirstOrDefault(e => Text(e, idName) == id) ?? throw new Fault("E00040", "The record cannot be found.");

        private string NextId() => (++lastId).ToString(CultureInfo.InvariantCulture);

        private static XElement Numeric(XElement stored, string idName) => new XElement(Ns + "numericString", Text(stored, idName));

        private static string Required(XElement parent, string name)
        {
            string value = Text(parent, name);
            return value != "" ? value : throw Missing(name);
        }

        private static Fault Missing(string name) => new Fault("E00003", "The element '" + name + "' is required.");

        private static XElement Child(XElement parent, string name) => parent?.Elements().FirstOrDefault(c => c.Name.LocalName == name);

        /// <summary>The trimmed text at a path of local names, or "" when any step is missing.</summary>
        private static string Text(XElement e, params string[] path)
        {
            foreach (string name in path)
                e = Child(e, name);
            return e == null ? "" : e.Value.Trim();
        }
    }
}
