/*
 * Binds the storage settings of a table or index to combo-box items and writes the user's choices
 * back into the SqlStorageOptions held as the view model's DbObject. The settings are the regular
 * data space (a filegroup or a partition scheme), the partition column, the filestream data space,
 * the text/image filegroup and per-partition compression. Each setter stores the chosen item's
 * value in the options, publishes one of four sender events when the stored string changed, and
 * raises PropertyChanged; the matching subscribed handler reloads just that one field.
 * OnDbObjectChanged loads every field, compression first. The Get...Items methods build choice
 * lists from the owning database's filegroups and partition schemes, re-reading them when refresh
 * is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using ComboItems;
using Devart.DbForge;
using Devart.DbForge.DbObjects;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell;

namespace App.Storage
{
	internal class StorageViewModel : Devart.DbForge.DbObjects.DbObjectViewModel
	{
		/// <summary>
		/// Passed to NameConverter when the database name is validated and when partition column
		/// and scheme names are matched; the partition function lookup compares names without it.
		/// </summary>
		private const ValidateOptions NameValidateOptions = (ValidateOptions)40;

		/// <summary>
		/// Created on first read of Compression; holds one row for a non-partitioned object or one
		/// row per filegroup of its partition scheme.
		/// </summary>
		private BindingList<PartitionStorage.PartitionStorageViewModel> compressionList;

		public ComboItem RegularDataSpace
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return regularDataSpace;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (regularDataSpace == value)
				{
					return;
				}
				regularDataSpace = value;
				// Snapshot joins both fields so a change to either one counts; for example
				// "PRIMARY." becoming ".ps1" differs and triggers the publish below.
				string before = StorageOptions.Filegroup + "." + StorageOptions.PartitionSchemeName;
				// The value is stored as Filegroup only when it names a non-filestream filegroup
				// of the database; any other value goes to PartitionSchemeName, so an empty value
				// leaves both fields empty.
				if (GetFilegroupNames(false).Contains(regularDataSpace.GetValue()))
				{
					StorageOptions.PartitionSchemeName = string.Empty;
					StorageOptions.Filegroup = regularDataSpace.GetValue();
				}
				else
				{
					StorageOptions.PartitionSchemeName = regularDataSpace.GetValue();
					StorageOptions.Filegroup = string.Empty;
				}
				StorageOptions.IsDefaultFilegroup =
					string.IsNullOrEmpty(regularDataSpace.GetValue());
				// Compression rows depend on the data space (one per scheme filegroup), so the old
				// entries are dropped and rebuilt before other views are notified.
				StorageOptions.DataCompressions.Clear();
				LoadCompression();
				PublishIfChanged<SqlStorageOptionsEvents.SqlStorageOptionsSenderEvent>(before, StorageOptions.Filegroup + "." + StorageOptions.PartitionSchemeName);
				// PartitionColumnEnabled reads PartitionSchemeName, which may have just changed.
				this.OnPropertyChanged("PartitionColumnEnabled");
				this.OnPropertyChanged("RegularDataSpace");
			}
		}

		public bool RegularDataSpaceEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.DbObject != null && base.DbObject.ServerInformation.IsPropertySupported("SupportsFileGroup");
			}
		}

		public ComboItem PartitionColumn
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return partitionColumn;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (PartitionColumn == value)
				{
					return;
				}
				partitionColumn = value;
				string before = StorageOptions.PartitionColumnName;
				// PartitionColumnEnabled is not re-raised here because it does not depend on the
				// partition column name.
				StorageOptions.PartitionColumnName = PartitionColumn.GetValue();
				PublishIfChanged<StorageOptionsChangeEvents.StorageOptionsChangedSenderEvent>(before, StorageOptions.PartitionColumnName);
				this.OnPropertyChanged("PartitionColumn");
			}
		}

		public bool PartitionColumnEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.DbObject != null && base.DbObject.ServerInformation.IsPropertySupported("SupportsPartitioning") &&
					!string.IsNullOrEmpty(StorageOptions.PartitionSchemeName);
			}
		}

		public ComboItem FilestreamDataSpace
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return filestreamDataSpace;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (filestreamDataSpace == value)
				{
					return;
				}
				filestreamDataSpace = value;
				string before = StorageOptions.FilestreamOption;
				StorageOptions.FilestreamOption = filestreamDataSpace.GetValue();
				// Filestream changes are published as StorageOptionsRemovedSenderEvent, whose
				// handler reloads the filestream field; the publish comes before
				// IsDefaultFilestreamFilegroup is set on the next line.
				PublishIfChanged<StorageOptionsRemoveEvents.StorageOptionsRemovedSenderEvent>(before, StorageOptions.FilestreamOption);
				StorageOptions.IsDefaultFilestreamFilegroup = string.IsNullOrEmpty(StorageOptions.FilestreamOption);
				this.OnPropertyChanged("FilestreamDataSpace");
			}
		}

		public bool FilestreamDataSpaceEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Without server support nothing else is checked; after that, an index owner is
				// decided by its type alone, and a table owner by its columns.
				if (base.DbObject == null || !base.DbObject.ServerInformation.IsPropertySupported("SupportsFileStreamOption"))
				{
					return false;
				}
				IDbIndex index = StorageOptions.OwnerObject as IDbIndex;
				if (index != null)
				{
					return index.ObjectType != "SpatialIndex";
				}
				IDbTable table = StorageOptions.OwnerObject as IDbTable;
				if (table != null)
				{
					// A table qualifies only if at least one of its columns is a filestream
					// column; owners that are neither index nor table get false.
					return table.Columns.Cast<SqlColumn>().Any((SqlColumn column) => column.IsFileStream);
				}
				return false;
			}
		}

		public ComboItem TextImageFilegroup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return textImageFilegroup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (TextImageFilegroup == value)
				{
					return;
				}
				textImageFilegroup = value;
				string before = StorageOptions.TextFilegroup;
				StorageOptions.TextFilegroup = textImageFilegroup.GetValue();
				PublishIfChanged<StorageOptionsAddEvents.StorageOptionsAddedSenderEvent>(before, StorageOptions.TextFilegroup);
				StorageOptions.IsDefaultTextFilegroup = string.IsNullOrEmpty(StorageOptions.TextFilegroup);
				this.OnPropertyChanged("TextImageFilegroup");
			}
		}

		public bool TextImageFilegroupEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Only table owners qualify; for an index the text/image filegroup stays disabled.
				return base.DbObject != null && base.DbObject.ServerInformation.IsPropertySupported("SupportsFileGroup") &&
					StorageOptions.OwnerObject is IDbTable;
			}
		}

		public IBindingList Compression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The ListChanged hook is attached once, at creation, so every later Add or Clear
				// raises PropertyChanged("Compression").
				if (compressionList == null)
				{
					compressionList = new BindingList<PartitionStorage.PartitionStorageViewModel>();
					compressionList.ListChanged += OnCompressionListChanged;
				}
				return compressionList;
			}
		}

		public bool CompressionEnabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.DbObject != null && base.DbObject.ServerInformation.IsPropertySupported("SupportsDataCompression");
			}
		}

		private SqlStorageOptions StorageOptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// A null DbObject casts to null; any other DbObject must be a SqlStorageOptions,
				// or the cast throws InvalidCastException.
				return (SqlStorageOptions) base.DbObject;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetDatabaseName()
		{
			if (base.DbObject == null)
			{
				return string.Empty;
			}
			DbObject owner =
				StorageOptions.OwnerObject;
			// Walks up OwnerObject links until the topmost object, whose Owner string is returned
			// as the database name.
			for (; owner.OwnerObject != null; owner = owner.OwnerObject)
			{
			}
			return owner.Owner;
		}

		private SqlDatabase Database
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (base.DbObject != null)
				{
					// Each read of this property calls CreateObjectByType anew with the validated
					// database name.
					return (SqlDatabase) base.DbObject.ConnectionSupport.CreateObjectByType(
						base.NameConverter.Validate(GetDatabaseName(), NameValidateOptions),
						true, true, true, null, new string[]
						{
							"Database"
						});
				}
				return null;
			}
		}

		private IDbTable Table
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// For an index the table is the index's owner; otherwise the owner itself is cast,
				// so a non-table owner throws.
				IDbIndex index = StorageOptions.OwnerObject as IDbIndex;
				if (index == null)
				{
					return (IDbTable) StorageOptions.OwnerObject;
				}
				return (IDbTable) index.OwnerObject;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComboItem[] GetPartitionColumnItems()
		{
			List<ComboItem>
				items = new List<ComboItem>();
			if (base.DbObject == null)
			{
				return items.ToArray();
			}
			// Each item uses the column name as value and the column's type string as its second
			// field.
			items.AddRange(System.Linq.Enumerable.Select(
				System.Linq.Enumerable.Cast<Devart.DbForge.DbObjects.DbColumn>(
					Table.Columns),
				column =>
					new ComboItem(column.Name, column.DataType.GetTypeString())));
			// Swaps in the currently selected item so the list holds the exact object the property
			// returns.
			return ReplaceExistingItem(items, PartitionColumn).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComboItem[] GetRegularDataSpaceItems(bool refresh = false)
		{
			List<ComboItem>
				items = new List<ComboItem>();
			// The leading empty item lets the user pick no explicit data space.
			items.Add(new ComboItem());
			if (RegularDataSpaceEnabled)
			{
				// Non-filestream filegroups come first, then non-filestream partition schemes.
				items.AddRange(System.Linq.Enumerable.Select(GetFilegroupNames(false, refresh),
					filegroup => new ComboItem(filegroup)));
				SqlPartitionFunction[] partitionFunctions =
					GetPartitionFunctions(refresh);
				SqlPartitionScheme[] schemes = GetPartitionSchemes(false, refresh);
				// Each scheme item carries the input type of its partition function, found in the
				// function list fetched once above.
				items.AddRange(System.Linq.Enumerable.Select(schemes, scheme => new ComboItem(scheme.Name,
					GetPartitionFunctionInputType(scheme.PartitionFunctionName, partitionFunctions))));
			}
			return ReplaceExistingItem(items, RegularDataSpace).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComboItem[] GetFilestreamDataSpaceItems(bool refresh = false)
		{
			List<ComboItem>
				items = new List<ComboItem>();
			items.Add(new ComboItem());
			// Same layout as the regular list, but only filestream filegroups and filestream
			// schemes are listed.
			if (FilestreamDataSpaceEnabled)
			{
				items.AddRange(System.Linq.Enumerable.Select(GetFilegroupNames(true, refresh),
					filegroup => new ComboItem(filegroup)));
				SqlPartitionFunction[] partitionFunctions =
					GetPartitionFunctions(refresh);
				SqlPartitionScheme[] schemes = GetPartitionSchemes(true, refresh);
				items.AddRange(System.Linq.Enumerable.Select(schemes, scheme => new ComboItem(scheme.Name,
					GetPartitionFunctionInputType(scheme.PartitionFunctionName, partitionFunctions))));
			}
			return ReplaceExistingItem(items, FilestreamDataSpace).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComboItem[] GetTextImageFilegroupItems(bool refresh = false)
		{
			List<ComboItem>
				items = new List<ComboItem>();
			items.Add(new ComboItem());
			if (TextImageFilegroupEnabled)
			{
				// Only non-filestream filegroups are offered; partition schemes are not listed for
				// text/image data.
				items.AddRange(System.Linq.Enumerable.Select(GetFilegroupNames(false, refresh),
					filegroup => new ComboItem(filegroup)));
			}
			return ReplaceExistingItem(items, TextImageFilegroup).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnDbObjectChanged()
		{
			base.OnDbObjectChanged();
			// Compression is loaded first; the other loaders either assign fields directly or go
			// through setters whose write-back matches the stored value, so loading publishes
			// nothing.
			LoadCompression();
			LoadRegularDataSpace();
			LoadPartitionColumn();
			LoadFilestreamDataSpace();
			LoadTextImageFilegroup();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void SubscribeEvents(bool subscribe)
		{
			base.SubscribeEvents(subscribe);
			// Unsubscribing mirrors the four subscriptions, so both branches must list the same
			// events and handlers.
			if (subscribe)
			{
				ServiceManager.Events.GetEvent<SqlStorageOptionsEvents.SqlStorageOptionsSenderEvent>().Subscribe(
					OnSqlStorageOptionsEvent,
					base.DefaultEventFilter);
				ServiceManager.Events.GetEvent<StorageOptionsChangeEvents.StorageOptionsChangedSenderEvent>().Subscribe(OnStorageOptionsChanged,
					base.DefaultEventFilter);
				ServiceManager.Events.GetEvent<StorageOptionsRemoveEvents.StorageOptionsRemovedSenderEvent>().Subscribe(OnStorageOptionsRemoved,
					base.DefaultEventFilter);
				ServiceManager.Events.GetEvent<StorageOptionsAddEvents.StorageOptionsAddedSenderEvent>().Subscribe(OnStorageOptionsAdded,
					base.DefaultEventFilter);
			}
			else
			{
				ServiceManager.Events.GetEvent<SqlStorageOptionsEvents.SqlStorageOptionsSenderEvent>().Unsubscribe(OnSqlStorageOptionsEvent);
				ServiceManager.Events.GetEvent<StorageOptionsChangeEvents.StorageOptionsChangedSenderEvent>().Unsubscribe(OnStorageOptionsChanged);
				ServiceManager.Events.GetEvent<StorageOptionsRemoveEvents.StorageOptionsRemovedSenderEvent>().Unsubscribe(OnStorageOptionsRemoved);
				ServiceManager.Events.GetEvent<StorageOptionsAddEvents.StorageOptionsAddedSenderEvent>().Unsubscribe(OnStorageOptionsAdded);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] GetFilegroupNames(bool filestream, bool refresh =
			false)
		{
			List<string> names =
				new List<string>();
			if (base.DbObject == null)
			{
				return names.ToArray();
			}
			// Loads the filegroup list into the database object; refresh is passed through to
			// force a re-read.
			Database.Describe(new string[]
			{
				"Filegroup",
			}, refresh);
			// Filtering on IsFilestream equal to the flag keeps the regular and filestream lists
			// disjoint.
			names.AddRange(System.Linq.Enumerable.Select(
				System.Linq.Enumerable.Where(Database.Filegroups,
				filegroup => filegroup.IsFilestream == filestream),
				filegroup => filegroup.Name));
			return names.ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SqlPartitionScheme[] GetPartitionSchemes(bool filestream, bool refresh =
			false)
		{
			// Returns an empty array without touching the database when partition schemes are
			// unsupported.
			if (base.DbObject == null || !base.DbObject.ServerInformation.IsPropertySupported("SupportsPartitionSheme"))
			{
				return new SqlPartitionScheme[0];
			}
			// Populates the scheme collection before it is enumerated below.
			Database.PartitionSchemas.CreateChildren(null, null, refresh,
				base.DbObject.ConnectionSupport.SchemaType, null);
			return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(
				System.Linq.Enumerable.Cast<SqlPartitionScheme>(Database.PartitionSchemas),
				partitionScheme => partitionScheme.IsFilestream == filestream));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SqlPartitionFunction[] GetPartitionFunctions(bool refresh = false)
		{
			if (base.DbObject == null)
			{
				return new SqlPartitionFunction[0];
			}
			Database.PartitionFunctions.CreateChildren(null, null, refresh,
				base.DbObject.ConnectionSupport.SchemaType, null);
			return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<SqlPartitionFunction>(
				Database.PartitionFunctions));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<ComboItem> ReplaceExistingItem(List<ComboItem> items, ComboItem existingItem)
		{
			// Matches on ordinal string equality of values; only the first match is replaced, and
			// if none matches the current item is not added. Example: items "", "PRIMARY", "FG2"
			// with current "FG2" replaces index 2.
			int index = items.FindIndex(item => string.Equals(item.GetValue(), existingItem.GetValue()));
			if (index > -1)
			{
				items[index] = existingItem;
			}
			return items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetPartitionFunctionInputType(string partitionFunctionName, IEnumerable<SqlPartitionFunction> partitionFunctions)
		{
			// SingleOrDefault throws if more than one function compares equal to the name; no
			// match yields an empty input type.
			SqlPartitionFunction partitionFunction = System.Linq.Enumerable.SingleOrDefault(partitionFunctions,
				function => NameConverter.Compare(function.Name, partitionFunctionName) == 0);
			if (partitionFunction != null)
			{
				return partitionFunction.InputType;
			}
			return string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadRegularDataSpace()
		{
			if (base.DbObject == null)
			{
				regularDataSpace = new ComboItem();
				this.OnPropertyChanged("RegularDataSpace");
				return;
			}
			// A set Filegroup wins; otherwise the partition scheme name is shown.
			string name =
				string.IsNullOrEmpty(StorageOptions.Filegroup) ? StorageOptions.PartitionSchemeName : StorageOptions.Filegroup;
			// The field is assigned directly instead of through the setter, so nothing is written
			// back or published.
			regularDataSpace = new ComboItem(name,
				GetPartitionFunctionInputType(name, GetPartitionFunctions()));
			this.OnPropertyChanged("RegularDataSpace");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadPartitionColumn()
		{
			if (base.DbObject == null)
			{
				// Null DbObject path assigns the field directly, because the setter would
				// dereference the null StorageOptions.
				partitionColumn = new ComboItem(string.Empty, string.Empty, string.Empty);
				this.OnPropertyChanged("PartitionColumn");
				return;
			}
			// Looks up the column named by PartitionColumnName to obtain its type; if no column
			// matches, the type string is empty.
			DbColumn column = System.Linq.Enumerable.FirstOrDefault(
				System.Linq.Enumerable.Cast<IDbColumn>(Table.Columns),
				IsPartitionColumn) as DbColumn;
			// Goes through the setter, which writes back the same name, so PublishIfChanged sees
			// before equal to after and does not publish.
			PartitionColumn = new ComboItem(StorageOptions.PartitionColumnName, column == null ? string.Empty : column.DataType.GetTypeString(), string.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadFilestreamDataSpace()
		{
			if (base.DbObject == null)
			{
				filestreamDataSpace = new ComboItem();
				this.OnPropertyChanged("FilestreamDataSpace");
				return;
			}
			// Setter path again; the value written back equals FilestreamOption, so no event is
			// published.
			FilestreamDataSpace = new ComboItem(
				StorageOptions.FilestreamOption,
				GetPartitionFunctionInputType(StorageOptions.FilestreamOption, GetPartitionFunctions()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadTextImageFilegroup()
		{
			if (base.DbObject == null)
			{
				textImageFilegroup = new ComboItem();
				this.OnPropertyChanged("TextImageFilegroup");
				return;
			}
			// Setter path; TextFilegroup is written back unchanged, so no event is published.
			TextImageFilegroup = new ComboItem(
				StorageOptions.TextFilegroup);
		}

		/// <summary>
		/// Tells the other views of these storage options that a value changed, so that they reload it.
		/// </summary>
		private void PublishIfChanged<TEvent>(string before, string after) where TEvent : CompositePresentationEventWithSender<SqlStorageOptions>, new()
		{
			// Plain string inequality: a case difference or null versus empty counts as a change
			// and publishes.
			if (before != after)
				ServiceManager.Events.GetEvent<TEvent>().Publish(this, StorageOptions);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSqlStorageOptionsEvent(SqlStorageOptions storageOptions)
		{
			// The published options object is not used; each handler reloads one field from this
			// view model's own StorageOptions.
			LoadRegularDataSpace();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStorageOptionsRemoved(SqlStorageOptions storageOptions)
		{
			LoadFilestreamDataSpace();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStorageOptionsChanged(SqlStorageOptions storageOptions)
		{
			LoadPartitionColumn();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStorageOptionsAdded(SqlStorageOptions storageOptions)
		{
			LoadTextImageFilegroup();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadCompression()
		{
			// Cleared even when DbObject is null, so a detached view shows no rows.
			Compression.Clear();
			if (base.DbObject == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(
				StorageOptions.PartitionSchemeName))
			{
				// A non-partitioned object gets a single row for its filegroup, numbered as
				// partition 1.
				Compression.Add(new PartitionStorage.PartitionStorageViewModel(
					StorageOptions.Filegroup, 1,
					StorageOptions));
			}
			else
			{
				// Both calls only populate PartitionSchemas for filestream and regular schemes so
				// the lookup below can find either kind; their results are discarded.
				GetPartitionSchemes(true);
				GetPartitionSchemes(false);
				Devart.Guard.ArgumentNotNull(Database, "Database");
				SqlPartitionScheme
					scheme = System.Linq.Enumerable.FirstOrDefault(
						System.Linq.Enumerable.Cast<SqlPartitionScheme>(Database.PartitionSchemas),
						IsCurrentPartitionScheme);
				if (scheme == null)
				{
					// A scheme not found in the database list is created by its name qualified
					// with the database name.
					scheme = (SqlPartitionScheme) base.DbObject.ConnectionSupport.CreateObjectByType(
						base.NameConverter.GetDbObjectFullName(
							StorageOptions.PartitionSchemeName,
							new string[]
							{
								Database.Name
							}, true), true,
						true, true, null, new string[]
						{
							"PartitionScheme"
						});
				}
				else
				{
					// A found scheme is described so its Filegroups list is loaded before rows are
					// built.
					scheme.Describe(false);
				}
				// One row per scheme filegroup, numbered from 1; for example filegroups FG1, FG2,
				// FG1 give rows (FG1,1), (FG2,2), (FG1,3).
				for (int i = 0; i < scheme.Filegroups.Count; i++)
				{
					Compression.Add(new PartitionStorage.PartitionStorageViewModel(scheme.Filegroups[i],
						i + 1, StorageOptions));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCompressionListChanged(object sender, ListChangedEventArgs e)
		{
			// Forwards list edits as a change of the Compression property.
			this.OnPropertyChanged("Compression");
		}

		private ComboItem filestreamDataSpace = new ComboItem();

		private ComboItem regularDataSpace = new ComboItem();

		private ComboItem textImageFilegroup = new ComboItem();

		/// <summary>
		/// Uses the same three empty strings as LoadPartitionColumn's null case, so both start from
		/// the same shape of item.
		/// </summary>
		private ComboItem partitionColumn = new ComboItem(string.Empty, string.Empty,
			string.Empty);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StorageViewModel()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsPartitionColumn(IDbColumn column)
		{
			// A result of zero means the names are equal under NameConverter's rules with the
			// class's validate options.
			return base.NameConverter.Compare(column.Name, StorageOptions.PartitionColumnName, NameValidateOptions) == 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsCurrentPartitionScheme(SqlPartitionScheme scheme)
		{
			// Used by LoadCompression to pick the scheme named in PartitionSchemeName from the
			// database list.
			return base.NameConverter.Compare(StorageOptions.PartitionSchemeName, scheme.Name, NameValidateOptions) == 0;
		}
	}
}
