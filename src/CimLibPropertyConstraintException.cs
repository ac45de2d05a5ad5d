using System;

namespace BraneLia.CimLib
{
    public class CimLibPropertyConstraintException : CimLibException
    {
        /// <summary>
        /// CimLibPropertyConstraintException
        /// </summary>
        public CimLibPropertyConstraintException() { }


        /// <summary>
        /// CimLibPropertyConstraintException 
        /// </summary>
        /// <param name="message">A message describing the error.</param>
        public CimLibPropertyConstraintException(string message) : base(message) { }


        /// <summary>
        /// CimLibPropertyConstraintException
        /// </summary>
        /// <param name="message">A message describing the error.</param>
        /// <param name="inner">The inner exception which caused this exception.</param>
        public CimLibPropertyConstraintException(string message, Exception inner) : base(message, inner) { }


        /// <summary>
        /// CimLibPropertyConstraintException
        /// </summary>
        /// <param name="exceptionSource">The CimLibObjectBase object which caused the exception.</param>
        /// <param name="propertyName">The name of the erroneous property.</param>
        /// <param name="propertyValue">The value of the erroneous property.</param>
        /// <param name="violationText">Text describing the error.</param>
        public CimLibPropertyConstraintException(CimLibObjectBase exceptionSource, string propertyName, object propertyValue, string violationText)
            : base(violationText)
        {
            this.exceptionSource = exceptionSource;
            this.propertyName = propertyName;
            this.propertyValue = propertyValue;
            this.violationText = violationText;
        }


        public CimLibObjectBase ExceptionSource
        {
            get { return exceptionSource; }
        }


        public string PropertyName
        {
            get { return propertyName; }
        }


        public object PropertyValue
        {
            get { return propertyValue; }
        }


        public string ViolationText
        {
            get { return violationText; }
        }

        private CimLibObjectBase exceptionSource;
        private string propertyName = string.Empty;
        private object propertyValue;
        private string violationText = string.Empty;
    }
}
