using System;
using System.Collections.Generic;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal {
  /// <summary>
  /// Base for gateway objects that keep their fields as a PropertyId-to-value map, checked against
  /// per-type constraints taken from the service.
  /// </summary>
  internal abstract class CimPropertiesObjectBase<PublicType> : CimLibObjectInternalBase
                            where PublicType : CimLibObjectBase {
    protected CimObjectType objectType;
    // members for instance
    protected bool locked;               // Summary: used to lock an object against further property changes after it has been saved

    ICimService service;
    Dictionary<PropertyId, object> values = new Dictionary<PropertyId, object>();
    PropertyConstraints constraints;
    bool isDirty;


    // CimPropertiesObject constructor
    internal CimPropertiesObjectBase() { }
    // CimPropertiesObject constructor
    internal CimPropertiesObjectBase(CimLibObjectBase wrapper, CimLibObjectType libObjectType, CimLibInternal cimLib, ICimLibObjectInternal parent,
                                              CimObjectType objectType)
      : base(wrapper, libObjectType, cimLib, parent) {
      // all derived types provide object type for themselves.
      this.objectType = objectType;
      // Constraints come from this service, so it has to be resolved before they are read below.
      service = ServiceProviderFactory.GetService(CimLibInternal);
      // Set the dirty flag to false - isDirty
      isDirty = false;
      // Set the enable flag so it can be edited - locked
      locked = false;
      // set the constraints for this object type - constraints
      constraints = service.GetObjectTypeConstraints(objectType);
    }

    internal abstract void SetObjectRequestProperties(ICimRequest request);

    public CimObjectType ObjectType {
      get { return objectType; }
    }

    // property accesssors used by all instances is base class
    internal System.Collections.Generic.Dictionary<PropertyId, object> Values {
      get { return values; }
    }
    internal PropertyConstraints Constraints {
      get { return constraints; }
    }

    // if profiles are reloaded from the gateway, the properties collection needs to be cleared before being reloaded
    internal virtual void ClearProperties() { this.values.Clear(); }

    /// <summary>
    /// Copies values through target.SetValue, so a locked target throws and each value is checked
    /// again against the target's constraints.
    /// </summary>
    internal virtual void CopyPropertiesTo(CimPropertiesObjectBase<PublicType> target) {
      // this method copies all values known into the
      // target object.  Used when basic info is loaded into a complete object when an
      // operation needs it.
      CimObjectBase<PublicType> targetObject = null;
      try {
        targetObject = target as CimObjectBase<PublicType>;
        if (targetObject != null) {
          // suspend lazy loading while the values are copied
          targetObject.SuspendLazyLoading = true;
        }
        foreach (KeyValuePair<PropertyId, object> valPair in values) {
          target.SetValue(valPair.Key, valPair.Value);
        }
      } finally {
        if (targetObject != null) {
          // be sure to return it to normal if we set it above.
          targetObject.SuspendLazyLoading = false;
        }
      }
    }

    internal virtual bool IsDirty {
      get { return isDirty; }
      set { isDirty = value; }
    }
    internal virtual bool Locked {
      get { return locked; }
      set { locked = value; }
    }

    /// <summary>
    /// Sends every stored value, whether or not it was changed.
    /// </summary>
    internal virtual void SetRequestProperties(ICimRequest request) {
      foreach (KeyValuePair<PropertyId, object> valuePair in values) {
        request.SetProperty(valuePair.Key, valuePair.Value);
      }
    }

    /// <summary>
    /// Rejected values throw and leave the stored value as it was; on success it returns true.
    /// Setting a value does not set IsDirty.
    /// </summary>
    internal virtual bool SetValue(PropertyId id, object value) {
      bool valueSet = false;
      if (locked) {
        throw new CimLibInvalidOperationException("Cannot change values after request has been submitted.");
      } else {
        // if a constraint is set for this property, validate the value against it
        if (constraints.ContainsKey(id)) {
          PropertyConstraint constraint = constraints[id];
          if (!constraint.IsValueValid(value)) {
            throw new CimLibPropertyConstraintException(this.Wrapper<PublicType>(), id.ToString(), value, constraint.Message);
          }
        }
        // if it has gotten here, apparently we can set it (not overridden or validation)
        values[id] = value;
        valueSet = true;
      }
      return valueSet;
    }
    internal virtual void SetValue(PropertyId id, bool value) { SetValue(id, (object)value); }
    internal virtual void SetValue(PropertyId id, string value) { SetValue(id, (object)value); }
    internal virtual void SetValue(PropertyId id, decimal value) { SetValue(id, (object)value); }
    internal virtual void SetValue(PropertyId id, double value) { SetValue(id, (object)value); }
    internal virtual void SetValue(PropertyId id, int value) { SetValue(id, (object)value); }
    internal virtual void SetValue(PropertyId id, long value) { SetValue(id, (object)value); }
    internal virtual void SetValue(PropertyId id, DateTime value) { SetValue(id, (object)value); }

    /// <summary>
    /// The default applies only when the id was never set; a stored null is returned as null.
    /// </summary>
    internal virtual object GetValue(PropertyId id, object defaultValue) {
      object value = null;
      if (values.ContainsKey(id)) { value = values[id]; } else { value = defaultValue; }
      return value;
    }
    internal virtual bool GetValue(PropertyId id, bool defaultValue) {
      // The typed getters unbox directly, so a stored value of another type, or a stored null for
      // a value type, throws InvalidCastException or NullReferenceException.
      return (bool)GetValue(id, (object)defaultValue);
    }
    internal virtual string GetValue(PropertyId id, string defaultValue) {
      return (string)GetValue(id, (object)defaultValue);
    }
    internal virtual decimal GetValue(PropertyId id, decimal defaultValue) {
      return (decimal)GetValue(id, (object)defaultValue);
    }
    internal virtual double GetValue(PropertyId id, double defaultValue) {
      return (double)GetValue(id, (object)defaultValue);
    }
    internal virtual int GetValue(PropertyId id, int defaultValue) {
      return (int)GetValue(id, (object)defaultValue);
    }
    internal virtual long GetValue(PropertyId id, long defaultValue) {
      return (long)GetValue(id, (object)defaultValue);
    }
    internal virtual DateTime GetValue(PropertyId id, DateTime defaultValue) {
      return (DateTime)GetValue(id, (object)defaultValue);
    }

    internal virtual ICimService Service {
      get {
        return service;
      }
    }
  }
}
