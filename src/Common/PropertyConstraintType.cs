namespace BraneLia.CimLib.Common {
    /// <summary>Types of data constraints and validations</summary>
    enum PropertyConstraintType : int {
        /// <summary>Unknown constraint.</summary>
        Unknown = 0,

        /// <summary>Minimum string length.</summary>
        StringLengthMin = 1,

        /// <summary>Maximum string length.</summary>
        StringLengthMax = 2,

        /// <summary>Value for the property has to be between a lower and upper bound value for strings.</summary>
        StringLengthMinMax = 3,

        /// <summary>A regular expression to do pattern matching.</summary>
        StringPattern = 4,

        /// <summary>Minimum int length.</summary>
        IntMin = 5,

        /// <summary>Maximum int length.</summary>
        IntMax = 6,

        /// <summary>Minimum and maximum int length.</summary>
        IntMinMax = 7,

        /// <summary>Value is required.</summary>
        Required = 8,
    }
}
