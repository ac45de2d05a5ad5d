using System;

namespace BraneLia.CimLib.Common {
    /// <summary>Types of data in a PropertyDefinition</summary>
    enum PropertyDataType {
        /// <summary>Unknown type.</summary>
        Unknown = 0,

        /// <summary>Boolean value.</summary>
        BooleanValue,

        /// <summary>Double value.</summary>
        DoubleValue,

        /// <summary>Enumerated value.</summary>
        EnumValue,

        /// <summary>Text consisting of one or more lines.</summary>
        EscapedText,

        /// <summary>Integer value.</summary>
        IntValue,

        /// <summary>Long value.</summary>
        LongValue,

        /// <summary>Money value (decimal).</summary>
        MoneyValue,

        /// <summary>Month-Year value.</summary>
        MonthYear,

        /// <summary>Multiple strings one on each line.</summary>
        MultiString,

        /// <summary>Simple single lined text.</summary>
        Text,

        /// <summary>Simple true false value.</summary>
        TrueFalse,

        /// <summary>Year-Month value.</summary>
        YearMonth,

        /// <summary>Year-Month-Day value.</summary>
        YearMonthDay,

        /// <summary>Simple yes no value.</summary>
        YesNo
    }
}
