using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Devart;
using Devart.DbForge;
using Devart.DbForge.Utils;
using Devart.Shell;

namespace Devart.DbForge.DbObjects
{
    /// <summary>
    /// Represents the view-model for names.
    /// </summary>
    public abstract class DbObjectNamesViewModel : DbObjectViewModel
    {
        /// <summary>
        /// Caches results keyed by the formatted SQL text, so each schema gets its own entry.
        /// ClearObjectNames never empties it, so entries stay for the lifetime of this instance.
        /// </summary>
        private Dictionary<string, List<string>> _objectNames;
        private bool _objectNamesFilled;

        #region Constructor
        /// <summary>
        /// Initializes the instance of the <see cref="DbObjectNamesViewModel"/> class.
        /// </summary>
        public DbObjectNamesViewModel()
        {
            this._objectNames = new Dictionary<string, List<string>>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the schema name.
        /// </summary>
        public string Schema
        {
            get { return GetSchema(); }
            set
            {
                // The order is: store the value, reset dependent state through OnSchemaChanged,
                // then announce Schema. Equal strings, including two nulls, skip all three steps.
                var oldValue = GetSchema();
                if (oldValue == value)
                    return;
                SetSchema(value);
                OnSchemaChanged(oldValue);
                OnPropertyChanged("Schema");
            }
        }

        /// <summary>
        /// Gets or sets the object name.
        /// </summary>
        public string ObjectName
        {
            get { return GetObjectName(); }
            set
            {
                // Nothing is stored or announced when the value is unchanged.
                if (GetObjectName() == value)
                    return;
                SetObjectName(value);
                OnPropertyChanged("ObjectName");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether object names was filled or not
        /// </summary>
        public bool ObjectNamesFilled
        {
            // This flag is never read in this class; only ClearObjectNames resets it.
            get { return this._objectNamesFilled; }
            set { this._objectNamesFilled = value; }
        }

        /// <summary>
        /// Gets whether the object names should not be retrieved.
        /// </summary>
        protected virtual bool NoNeedToGetObjectNames
        {
            // A null or empty schema means no query is run.
            get { return String.IsNullOrEmpty(this.Schema); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the schema names.
        /// </summary>
        /// <returns>The schema name collection.</returns>
        public virtual string[] GetSchemas()
        {
            // Schema names are the connection's database names. A null DbObject throws here.
            return Guard.ArgumentNotNull(this.DbObject.ConnectionSupport, "ConnectionSupport").GetDatabaseNames(false);
        }

        /// <summary>
        /// Gets the object name collection.
        /// </summary>
        /// <returns>The object name collection.</returns>
        public virtual IList GetObjectNames()
        {
            // The cached list instance itself is returned, so changes a caller makes to it stay in
            // the cache.
            if (NoNeedToGetObjectNames)
                return new string[] { };
            else
            {
                string objectNamesSql = this.GetObjectNamesSql();
                ISchemaObjectNameConverter converter = ServiceManager.GetContainer(ProviderId).Resolve<ISchemaObjectNameConverter>();
                // The SQL must hold a {0} placeholder. The schema goes through DoubleStringQuote
                // before it is substituted.
                objectNamesSql = String.Format(CultureInfo.InvariantCulture, objectNamesSql, converter.DoubleStringQuote(this.Schema));
                if (this._objectNames.ContainsKey(objectNamesSql))
                    return this._objectNames[objectNamesSql];
                else
                {
                    List<string> names = new List<string>();

                    // Start and Stop are paired through finally, so a failing query still stops
                    // the wait indicator. No cache entry is added then, so the next call queries
                    // again.
                    ServiceManager.Wait.Start();
                    try
                    {
                        QueryHelper.ExecuteReader(DbObject.ConnectionSupport, objectNamesSql, delegate(IDataReader reader)
                        {
                            while (reader.Read())
                            {
                                // Only the first column of each row is read.
                                names.Add(reader.GetString(0));
                            }
                        });
                    }
                    finally
                    {
                        ServiceManager.Wait.Stop();
                    }
                    this._objectNames.Add(objectNamesSql, names);
                    return names;
                }
            }
        }

        /// <summary>
        /// Called when the <see cref="Schema"/> property is changed.
        /// </summary>
        /// <param name="oldValue">The old schema name.</param>
        protected virtual void OnSchemaChanged(string oldValue)
        {
            // A schema change drops the selected object name, which also raises ObjectName before
            // Schema is announced.
            this.ClearObjectNames();
        }

        /// <summary>
        /// Clears the object names.
        /// </summary>
        protected void ClearObjectNames()
        {
            // This raises ObjectName only if a name was set.
            this.ObjectName = null;
            this.ObjectNamesFilled = false;
        }
        #endregion

        #region Abstract Members
        /// <summary>
        /// Gets the provider identifier.
        /// </summary>
        protected abstract Guid ProviderId { get; }

        /// <summary>
        /// Gets the SQL for retrieving object names.
        /// </summary>
        /// <returns>The SQL</returns>
        protected abstract string GetObjectNamesSql();

        /// <summary>
        /// Gets the schema name.
        /// </summary>
        /// <returns>The schema name.</returns>
        protected abstract string GetSchema();

        /// <summary>
        /// Sets the schema name.
        /// </summary>
        /// <param name="value">The schema name.</param>
        protected abstract void SetSchema(string value);

        /// <summary>
        /// Gets the object name.
        /// </summary>
        /// <returns>The object name.</returns>
        protected abstract string GetObjectName();

        /// <summary>
        /// Sets the object name.
        /// </summary>
        /// <param name="value">The object name.</param>
        protected abstract void SetObjectName(string value);
        #endregion
    }
}
