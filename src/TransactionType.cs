using System;

namespace BraneLia.CimLib {
    /// <summary>Types of transactions.</summary>
    public enum TransactionType : int {
        /// <summary>Unknown transaction type.</summary>
        Unknown = 0,
        /// <summary>Authorize and capture.</summary>
        AuthorizeAndCapture = 1,
        /// <summary>Authorize only.</summary>
        AuthorizeOnly = 2,
        /// <summary>Capture only.</summary>
        CaptureOnly = 3,
        /// <summary>Capture of a prior authorization.</summary>
        PriorAuthorizedCapture = 4,
        /// <summary>Refund.</summary>
        Refund = 5,
        /// <summary>Void.</summary>
        Void = 6,
    }
}
