using System.Collections.Generic;

using PrideRia.App.SFD;

   /// <summary>
   /// Saves, deletes and loads shapes in a settings list
   /// </summary>
   sealed class ShapeStore
   {
      #region ThisData

      // Settings list holding the encoded shapes
      private SettingsList mList;

      #endregion


      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="name">name of the settings list</param>
      internal ShapeStore(string name)
      {
         mList = new SettingsList(name);
      }

      #endregion


      #region Methods

      /// <summary>
      /// Saves a shape
      /// </summary>
      /// <param name="shape">shape to save</param>
      internal void SaveShape(Shape shape)
      {
         // Shapes are stored as encoded strings in the settings list.
         mList.AddFromInput(shape.Encode());
      }

      /// <summary>
      /// Deletes a shape
      /// </summary>
      /// <param name="shape">shape to delete</param>
      internal void DeleteShape(Shape shape)
      {
         // Entries are removed by shape name, so the name is the key of a stored shape.
         mList.Remove(shape.Name);
      }

      /// <summary>
      /// Loads all saved shapes
      /// </summary>
      /// <returns>list of shapes</returns>
      internal List<Shape> LoadShapes()
      {
         List<Shape> shapes = new List<Shape>();
         Shape shape;
         List<string> names = mList.GetSettingValues();
         string code;

         // Each stored name is turned back into a shape by decoding the string saved under it.
         foreach (string name in names)
         {
            code = mList.GetValueByName(name);
            shape = new Shape(name);
            shape.Decode(code);
            shapes.Add(shape);
         }

         return shapes;
      }

      #endregion

   }// end class
