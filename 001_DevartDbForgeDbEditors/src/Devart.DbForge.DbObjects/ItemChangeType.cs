namespace Devart.DbForge.DbObjects
{
   /// <summary>
   /// Describes the actions being completed when changing constraints and indexes.
   /// </summary>
   public enum ItemChangeType
   {
      /// <summary>
      /// Item is moved up in the list.
      /// </summary>
      MoveUp,
      /// <summary>
      /// Item is moved down in the list.
      /// </summary>
      MoveDown,
      /// <summary>
      /// Item is added to a list.
      /// </summary>
      Add,
      /// <summary>
      /// Item is removed from the list.
      /// </summary>
      Remove
   }
}
