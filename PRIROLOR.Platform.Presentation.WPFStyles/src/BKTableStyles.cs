/*
 * Provides resource keys for data grid, list view and in-table control styles. Each property
 * builds a ComponentResourceKey owned by BKTableStyles. Equality depends only on type and id, so a
 * new instance per read still matches the resource defined once in XAML. Controls used inside
 * tables have ids with a "BKTable" prefix and a different owning type, so they stay separate from
 * general styles such as BKTextStyles' "BKTextBox".
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKTableStyles
   {
      public static ComponentResourceKey DataGrid
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKDataGrid"); }
      }
      public static ComponentResourceKey DataGridCell
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKDataGridCell"); }
      }
      /// <summary>
      /// The "WithGridLines" and "WithLines" variants are separate resources from DataGridCell and
      /// DataGridRow. Switching between them means choosing a different key.
      /// </summary>
      public static ComponentResourceKey DataGridCellWithGridLines
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKDataGridCellWithGridLines"); }
      }
      public static ComponentResourceKey DataGridColumnHeader
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKDataGridColumnHeader"); }
      }
      public static ComponentResourceKey DataGridRow
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKDataGridRow"); }
      }
      public static ComponentResourceKey DataGridRowWithLines
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKDataGridRowWithLines"); }
      }
      public static ComponentResourceKey DockedDataGrid
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKDockedDataGrid"); }
      }
      public static ComponentResourceKey ListView
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKListView"); }
      }
      /// <summary>
      /// CheckBox maps to "BKTableCheckBox", not "BKCheckBox". The property name and id differ by
      /// the "Table" infix, as do the entries below.
      /// </summary>
      public static ComponentResourceKey CheckBox
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKTableCheckBox"); }
      }
      public static ComponentResourceKey ComboBox
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKTableComboBox"); }
      }
      public static ComponentResourceKey Icon
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKTableIcon"); }
      }
      public static ComponentResourceKey TextBlock
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKTableTextBlock"); }
      }
      public static ComponentResourceKey TextBox
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKTableTextBox"); }
      }
      /// <summary>
      /// HyperLink and HyperLinkText are two distinct keys, "BKTableHyperLink" and
      /// "BKTableHyperLinkText".
      /// </summary>
      public static ComponentResourceKey HyperLink
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKTableHyperLink"); }
      }
      public static ComponentResourceKey HyperLinkText
      {
         get { return new ComponentResourceKey(typeof(BKTableStyles), "BKTableHyperLinkText"); }
      }
   }
}
