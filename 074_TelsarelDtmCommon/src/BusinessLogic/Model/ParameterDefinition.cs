namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
   public abstract class ParameterDefinition
   {
       /// <summary>
       /// Parameters are visible unless a definition turns this off; all other flags default to
       /// false.
       /// </summary>
       protected ParameterDefinition()
       {
           Visible = true;
       }
       
       public abstract ParameterType ParameterType { get; }

      /// <summary>
      /// Gets or sets the description.
      /// </summary>
      public string Description { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether to editable.
      /// </summary>
      public bool Editable { get; set; }

      /// <summary>
      /// Gets or sets the identifier.
      /// </summary>
      public string Id { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether this instance is available offline.
      /// </summary>
      public bool IsAvailableOffline { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether this instance is dynamic.
      /// </summary>
      public bool IsDynamic { get; set; }

      /// <summary>
      /// Gets or sets the display label.
      /// </summary>
      public string Label { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether to readable.
      /// </summary>
      public bool Readable { get; set; }

      /// <summary>
      /// Gets or sets the unit.
      /// </summary>
      public string Unit { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether to visible.
      /// </summary>
      public bool Visible { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether to writable.
      /// </summary>
      public bool Writable { get; set; }
   }
}
