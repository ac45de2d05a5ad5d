using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// A limit on the value of one property. An empty value is not checked: it is not sent to the
    /// gateway.
    /// </summary>
    internal class PropertyConstraint
    {
        private PropertyConstraintType constraintType;
        private int minimum;
        private int maximum;
        private string pattern;
        private string message;

        internal PropertyConstraint(PropertyConstraintType constraintType, int minimum, int maximum, string pattern, string message)
        {
            this.constraintType = constraintType;
            this.minimum = minimum;
            this.maximum = maximum;
            this.pattern = pattern;
            this.message = message;
        }

        /// <summary>Tells what the limit is, for the exception thrown when a value breaks it.</summary>
        internal string Message
        {
            get { return message; }
        }

        internal bool IsValueValid(object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }

            switch (constraintType)
            {
                case PropertyConstraintType.StringLengthMin:
                    return text.Length >= minimum;
                case PropertyConstraintType.StringLengthMax:
                    return text.Length <= maximum;
                case PropertyConstraintType.StringLengthMinMax:
                    return text.Length >= minimum && text.Length <= maximum;
                case PropertyConstraintType.StringPattern:
                    return Regex.IsMatch(text, "^(?:" + pattern + ")$");
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// The constraints of one object type, by property id.
    /// </summary>
    internal class PropertyConstraints : InitializableDictionary<PropertyId, PropertyConstraint>
    {
        internal PropertyConstraints(params KeyValuePair<PropertyId, PropertyConstraint>[] initialValues)
            : base(initialValues)
        {
        }
    }

    /// <summary>
    /// Builds one entry of a constraints table.
    /// </summary>
    internal class PropertyIdConstraintPair
    {
        private PropertyId id;
        private PropertyConstraint constraint;

        /// <summary>A minimum or maximum string length.</summary>
        internal PropertyIdConstraintPair(PropertyId id, PropertyConstraintType constraintType, int limit)
        {
            this.id = id;
            string message = (constraintType == PropertyConstraintType.StringLengthMin)
                ? string.Format(CultureInfo.InvariantCulture, "at least {0} characters", limit)
                : string.Format(CultureInfo.InvariantCulture, "at most {0} characters", limit);
            this.constraint = new PropertyConstraint(constraintType, limit, limit, null, message);
        }

        /// <summary>A string length range.</summary>
        internal PropertyIdConstraintPair(PropertyId id, PropertyConstraintType constraintType, int minimum, int maximum)
        {
            this.id = id;
            this.constraint = new PropertyConstraint(constraintType, minimum, maximum, null,
                string.Format(CultureInfo.InvariantCulture, "{0} to {1} characters", minimum, maximum));
        }

        /// <summary>A pattern the whole value must match, with the limit told in words.</summary>
        internal PropertyIdConstraintPair(PropertyId id, PropertyConstraintType constraintType, string pattern, string description)
        {
            this.id = id;
            this.constraint = new PropertyConstraint(constraintType, 0, 0, pattern, description);
        }

        internal KeyValuePair<PropertyId, PropertyConstraint> kvp
        {
            get { return new KeyValuePair<PropertyId, PropertyConstraint>(id, constraint); }
        }
    }
}
