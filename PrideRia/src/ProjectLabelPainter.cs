using System;
using System.Drawing;

using PrideRia.Services;
using PrideRia.App.SFD;
using PrideRia.App.Project;

   /// <summary>
   /// Draws the date and the group and file names of a project on a page
   /// </summary>

   sealed class ProjectLabelPainter {
      /// <summary>
      /// The fields hold the resume point across pages: a pending group name and a file index of -1
      /// mean start from the beginning.
      /// </summary>
      private bool IsSizeWritten;
      private bool IsAllTextWritten;
      private string Group;
      private short FromFile;
      private bool PendingFlag;
      private short GroupIndex;
      private short SlotIndex;

      internal ProjectLabelPainter() {
         Reset();
      }

      internal bool IsDateDrawn() { return IsSizeWritten; }
      internal void SetDateDrawn(bool value) { IsSizeWritten = value; }
      internal bool IsAllDrawn() { return IsAllTextWritten; }
      internal void SetAllDrawn(bool value) { IsAllTextWritten = value; }
      internal string GetPendingGroup() { return Group; }
      internal void SetPendingGroup(string value) { Group = value; }
      internal short GetFileIndex() { return FromFile; }
      internal void SetFileIndex(short value) { FromFile = value; }
      internal bool GetPendingFlag() { return PendingFlag; }
      internal void SetPendingFlag(bool value) { PendingFlag = value; }
      internal short GetGroupIndex() { return GroupIndex; }
      internal void SetGroupIndex(short value) { GroupIndex = value; }
      internal short GetSlotIndex() { return SlotIndex; }
      internal void SetSlotIndex(short value) { SlotIndex = value; }

      internal void Reset() {
         SetDateDrawn(false);
         SetAllDrawn(false);
         SetPendingGroup(string.Empty);
         SetFileIndex(-1);
         SetPendingFlag(false);
         SetGroupIndex(-1);
         SetSlotIndex(-1);
      }

      /// <summary>
      /// Called once per page; draws what fits into clientRectangle and records where to continue
      /// when space runs out.
      /// </summary>
      internal void DrawLabels(clsProject project, Graphics g, Rectangle clientRectangle) {
         try {
            if (!IsDateDrawn()) {
               using (Font font = new Font("Arial", 8, FontStyle.Regular)) {
                  string s = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
                  SizeF stringSize = g.MeasureString(s, font);

                  // Check if there is enough space left
                  if (stringSize.Height < clientRectangle.Height) {
                     // Draw current date left in the page
                     g.DrawString(s, font, Brushes.Black, clientRectangle);

                     // Update client rectangle
                     clientRectangle = SubstractRect(clientRectangle, stringSize);

                     // Mark as done
                     SetDateDrawn(true);
                  }
               }// end using
            }

            // First font
            using (Font font = new Font("Arial", 10, FontStyle.Bold)) {
               StringFormat textFormat = new StringFormat();
               textFormat.FormatFlags = StringFormatFlags.NoWrap;
               textFormat.Trimming = StringTrimming.EllipsisPath;

               // Loop through all groups
               foreach (clsGroup grp in project) {

                  // Check if group must be rendered
                  if (GetPendingGroup() == string.Empty || GetPendingGroup() == grp.Name) {
                     SetPendingGroup(string.Empty);

                     // Check if group is visible
                     if (grp.Visible && grp.FileCount > 0) {
                        SizeF stringSize = g.MeasureString(grp.Name, font, clientRectangle.Size, textFormat);

                        // Check if there is enough space left
                        if (stringSize.Height < clientRectangle.Height) {
                           // Draw gorup name in the page
                           g.DrawString(grp.Name, font, Brushes.Black, clientRectangle, textFormat);

                           // Update client rectangle
                           clientRectangle = SubstractRect(clientRectangle, stringSize);
                        }
                        else {
                           // Save group name as print resume string
                           SetPendingGroup(grp.Name);
                           // The group name did not fit, so the next page starts again with this
                           // group heading and its first file.
                           SetFileIndex(-1);
                           break;
                        }

                        // Second font
                        using (Font font2 = new Font("Arial", 10, FontStyle.Regular)) {
                           // Loop through all files
                           for (short i = 0; i < grp.FileCount; i++) {

                              // When resuming, files before the saved index are skipped; the index
                              // is cleared once the saved file is reached.
                              if (GetFileIndex() == -1 || GetFileIndex() == i) {
                                 SetFileIndex(-1);

                                 stringSize = g.MeasureString(grp.FileName(i), font2, clientRectangle.Size, textFormat);
                                 if (stringSize.Height < clientRectangle.Height) {
                                    // Draw file name in the page
                                    g.DrawString(grp.FileName(i), font2, Brushes.Black, clientRectangle, textFormat);

                                    // Update client rectangle
                                    clientRectangle = SubstractRect(clientRectangle, stringSize);
                                 }
                                 else {
                                    // Save group name as print resume string
                                    SetPendingGroup(grp.Name);
                                    // The next page resumes with this group heading followed by
                                    // file i.
                                    SetFileIndex(i);
                                    break;
                                 }
                              }

                           }// end for

                           // Check if print mush be resumed
                           if (!string.IsNullOrEmpty(GetPendingGroup())) {
                              // Leaves the group loop so no later group is drawn on a page that is
                              // already full.
                              break;
                           }
                        }

                     }
                  }

               }// end foreach
            }

            // All groups fitted, so no further page is needed.
            if (string.IsNullOrEmpty(GetPendingGroup())) {
               SetAllDrawn(true);
            }
         }
         catch (Exception ex) {
            ExceptionHandler.HandleException(ex);
         }
      }

      /// <summary>
      /// Removes rect space
      /// </summary>
      /// <param name="textRect">old rectangle</param>
      /// <param name="stringSize">subtuct value</param>
      /// <returns>new rectangle</returns>
      private Rectangle SubstractRect(Rectangle textRect, SizeF stringSize) {
         // Moves the top edge down by the drawn height and shrinks the height by the same amount,
         // e.g. Y 100, height 500 with text 14 high gives Y 114, height 486.
         textRect.Height = (int)(textRect.Height - stringSize.Height);
         textRect.Y = (int)(textRect.Y + stringSize.Height);

         return textRect;
      }
   }// end class
