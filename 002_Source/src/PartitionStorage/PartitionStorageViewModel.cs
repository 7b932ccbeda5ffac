/*
 * Edits the storage settings of one partition: its number, its filegroup and its compression. The
 * compression lives in a shared map from compression name to a list of partition numbers, so reads
 * and writes here go through that map and can change what other partitions see. A single key with
 * an empty list means one compression for every partition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.DbForge.DbObjects.SqlServer;
using Devart.Shell.Common;

namespace PartitionStorage
{
  internal class PartitionStorageViewModel : ViewModelBase
  {
    SqlStorageOptions _storageOptions;
    string _filegroup;
    int _partitionNumber;

    public PartitionStorageViewModel()
    {
    }

    public PartitionStorageViewModel(string filegroup, int partitionNumber, SqlStorageOptions storageOptions)
      : this()
    {
      _filegroup = filegroup;
      _storageOptions = storageOptions;
      _partitionNumber = partitionNumber;
    }

    public int PartitionNumber
    {
      get { return _partitionNumber; }
      set
      {
        if (PartitionNumber == value)
          return;
        _partitionNumber = value;
        OnPropertyChanged("PartitionNumber");
      }
    }

    public string Filegroup
    {
      get { return _filegroup; }
      set
      {
        if (Filegroup == value)
          return;
        _filegroup = value;
        OnPropertyChanged("Filegroup");
      }
    }

    public SqlStorageOptions StorageOptions
    {
      get { return _storageOptions; }
      set
      {
        // Compares references, so setting an equal but separate options object still replaces it
        // and raises the change.
        if ((object)StorageOptions == (object)value)
          return;
        _storageOptions = value;
        OnPropertyChanged("StorageOptions");
      }
    }

    public string CompressionType
    {
      get
      {
        return GetCompressionType(PartitionNumber);
      }
      set
      {
        // The current type is read through the getter so it reflects the whole-table and NONE
        // fallbacks.
        var currentCompressionType = CompressionType;
        if (currentCompressionType == value)
          return;

        // When one key with an empty list applies to every partition, the key is swapped for the
        // new name, which keeps the table-wide form and leaves partition lists untouched.
        if (StorageOptions.DataCompressions.Keys.Count == 1 &&
            StorageOptions.DataCompressions.ContainsKey(currentCompressionType) &&
            StorageOptions.DataCompressions[currentCompressionType].Count == 0)
        {
          StorageOptions.DataCompressions.Remove(currentCompressionType);
          StorageOptions.DataCompressions.Add(value, new List<int>());
        }
        else
        {
          // Otherwise this partition moves from its old group to the new one. For example, with
          // PAGE holding 1 and 2, setting partition 2 to ROW gives PAGE with 1 and ROW with 2.
          if (StorageOptions.DataCompressions.ContainsKey(currentCompressionType))
            StorageOptions.DataCompressions[currentCompressionType].Remove(PartitionNumber);

          if (!StorageOptions.DataCompressions.ContainsKey(value))
            StorageOptions.DataCompressions.Add(value, new List<int>());

          StorageOptions.DataCompressions[value].Add(PartitionNumber);

          // The groups are copied to an array before removal because the dictionary cannot be
          // changed while its keys are being enumerated; NONE is always dropped since a missing
          // entry already reads as NONE.
          var emptyCompressionGroups =
            StorageOptions.DataCompressions.Keys.Where(key => key == "NONE" ||
                                                              StorageOptions.DataCompressions[key].Count == 0).ToArray();
          foreach (var compression in emptyCompressionGroups)
            StorageOptions.DataCompressions.Remove(compression);
        }

        OnPropertyChanged("CompressionType");
      }
    }

    /// <summary>
    /// Returns NONE when there are no options or no groups, and returns the sole key when it has an
    /// empty list.
    /// </summary>
    public string GetCompressionType(int partitionNumber)
    {
      if (StorageOptions == null || StorageOptions.DataCompressions.Keys.Count == 0)
        return "NONE";

      var firstCompressionName = StorageOptions.DataCompressions.Keys.First();
      if (StorageOptions.DataCompressions.Keys.Count == 1 &&
          StorageOptions.DataCompressions[firstCompressionName].Count == 0)
        return firstCompressionName;

      // SingleOrDefault throws if the number appears in more than one group, so each partition
      // must belong to at most one group.
      var compressionKey = StorageOptions.DataCompressions.Keys.SingleOrDefault(key =>
        _storageOptions.DataCompressions[key].Contains(partitionNumber));

      if (!String.IsNullOrEmpty(compressionKey))
        return compressionKey;

      return "NONE";
    }

  }
}
