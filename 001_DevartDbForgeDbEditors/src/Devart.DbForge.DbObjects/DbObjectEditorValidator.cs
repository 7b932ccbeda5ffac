using System;
using System.Collections.Generic;
using System.Reflection;

namespace Devart.DbForge.DbObjects
{
	using Devart.DbForge;
	using Devart.Shell;

	/// <summary>
	/// Represents result of proccessing objects (change propety, create object etc.). Especialy aimed for complex editors like TableEditor with Columns Contraints etc. editors
	/// </summary>
	public class ValidationResult
	{
		/// <summary>
		/// Returns true if operaiotn was successfull
		/// </summary>
		public bool successfull;

		/// <summary>
		/// Returns true if during operation was some implicit changes (change related properties, uncheck constraint active status due to contract viloation etc.)
		/// </summary>
		public bool wasImplicitChanges;

		/// <summary>
		/// Error message if operation was not successfull
		/// </summary>
		public string errorMessage;

		/// <summary>
		/// Creates instance of ValidationResult with specified parameters
		/// </summary>
		public ValidationResult(bool successfull, bool wasImplicitChanges, string errorMessage)
		{
			this.successfull = successfull;
			this.wasImplicitChanges = wasImplicitChanges;
			this.errorMessage = errorMessage;
		}

		/// <summary>
		/// Gets instance with allready setted parameters
		/// </summary>
		public static ValidationResult Succesfull
		{
			// A new instance is built on every call, so a caller may set WasImplicitChanges on it
			// without changing any other result.
			get { return new ValidationResult(true, false, null); }
		}

		/// <summary>
		/// Gets instance with allready setted parameters
		/// </summary>
		public static ValidationResult SuccesfullWithImplicit
		{
			get { return new ValidationResult(true, true, null); }
		}

		/// <summary>
		/// Creates instance with allready setted parameters. Represents error processing
		/// </summary>
		/// <param name="error">error message</param>
		/// <returns>unsuccessful result with specified error message</returns>
		public static ValidationResult Error(string error)
		{
			return new ValidationResult(false, false, error);
		}

		/// <summary>
		/// Returns true if operation was successfull
		/// </summary>
		public bool Successfull
		{
			get { return this.successfull; }
		}

		/// <summary>
		/// Returns true result has some changes implicit for operation
		/// </summary>
		public bool WasImplicitChanges
		{
			get { return this.wasImplicitChanges; }
			set { this.wasImplicitChanges = value; }
		}

		/// <summary>
		/// Gets error message describing why proccess was not successfull
		/// </summary>
		public string ErrorMessage
		{
			get { return this.errorMessage; }
		}

		/// <summary>
		/// Lets a result be used directly in a condition. A null result throws
		/// NullReferenceException here.
		/// </summary>
		public static implicit operator bool(ValidationResult result)
		{
			return result.successfull;
		}
	}

	/// <summary>
	/// Provides validator for db object editors. Contains all common properties, validations and operations related to db objects
	/// </summary>
	public abstract class DbObjectEditorValidator
	{
		private IDbObject dbObject;
		private Dictionary<string, PropertyInfo> properties;

		/// <summary>
		/// Properties are looked up on this type, by default the runtime type of DbObject. The
		/// cache is keyed by name only, so entries found for one object type stay in use after
		/// DbObject is replaced.
		/// </summary>
		protected virtual Type ValidationObjectType
		{
			get { return this.dbObject.GetType(); }
		}

		/// <summary>
		/// Sets new value to specified property of object
		/// </summary>
		/// <param name="property">name of property</param>
		/// <param name="value">new value of property</param>
		/// <returns>true it specified property was changed by this method without changing other properties</returns>
		public virtual ValidationResult ModifyObject(string property, object value)
		{
			EnsurePropertyInfo(property);
			// Convert.ChangeType cannot target Nullable<T>, so for an int? property the value is
			// converted to int, e.g. "5" becomes 5. For non-nullable types the underlying type is
			// null and the declared type is used.
			Type propType = Nullable.GetUnderlyingType(properties[property].PropertyType);
			if (propType == null)
				propType = properties[property].PropertyType;

			// Null is passed to the setter unconverted, which clears reference and nullable
			// properties.
			if (value != null)
				value = Convert.ChangeType(value, propType);
			this.properties[property].SetValue(this.dbObject, value, null);

			// The base implementation always reports success with no implicit changes. Overrides
			// that adjust related properties report otherwise.
			return new ValidationResult(true, false, null);
		}

		/// <summary>
		/// Gets the value of specified property of object 
		/// </summary>
		/// <param name="property">Name of property</param>
		/// <returns>Value of specified property of object</returns>
		public virtual object GetPropertyValue(string property)
		{
			EnsurePropertyInfo(property);
			return this.properties[property].GetValue(this.dbObject, null);
		}

		/// <summary>
		/// Checks if specified property has effect and can be modified in editor. This method is used to change visibility states for controls in editor
		/// </summary>
		/// <param name="property">Name of property</param>
		/// <returns>true if specified property has effect in current context(type)</returns>
		public virtual bool PropertyHasEffect(string property)
		{
			return true;
		}

		/// <summary>
		/// Gets or sets db object associated with validator
		/// </summary>
		public IDbObject DbObject
		{
			get { return dbObject; }
			set { dbObject = value; }
		}

		/// <summary>
		/// Adds PropertyInfo for specified property name to the cache, if it is not there yet
		/// </summary>
		/// <param name="propertyName">name of property</param>
		private void EnsurePropertyInfo(string propertyName)
		{
			if (properties == null)
				properties = new Dictionary<string, PropertyInfo>();

			// GetProperty returns null for an unknown name. That null is cached, and later access
			// through it throws NullReferenceException.
			if (!properties.ContainsKey(propertyName))
				properties.Add(propertyName, this.ValidationObjectType.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy));
		}
	}
}
