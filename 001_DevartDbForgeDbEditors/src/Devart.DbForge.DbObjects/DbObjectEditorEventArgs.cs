/*
 * Event payloads for column edits within an owner. One type carries a source and a target column
 * for a swap. The other carries an old and a new column for a replacement. Values are set only in
 * the constructors, since the setters are private.
 */
using System;
using Devart.DbForge;

namespace Devart.DbForge.DbObjects
{
    public class SwapColumnsEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Owner is generic, so the same shape serves both constraint and index events.
        /// </summary>
        public SwapColumnsEventArgs(IDbColumn sourceColumn, IDbColumn targetColumn, T owner)
        {
            Owner = owner;
            SourceColumn = sourceColumn; 
            TargetColumn = targetColumn;
        }

        public T Owner { get; private set; }

        public IDbColumn SourceColumn { get; private set; }

        public IDbColumn TargetColumn { get; private set; }
    }

    public class ColumnChangedEventArgs<T> : EventArgs
    {
        public ColumnChangedEventArgs(IDbColumn oldColumn, IDbColumn newColumn, T owner)
        {
            Owner = owner;
            OldColumn = oldColumn;
            NewColumn = newColumn;
        }

        public T Owner { get; private set; }

        public IDbColumn OldColumn { get; private set; }

        public IDbColumn NewColumn { get; private set; }
    }
}
