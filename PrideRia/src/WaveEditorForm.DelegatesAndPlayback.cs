using System;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Services;

// ReSharper disable SpecifyStringComparison InconsistentNaming RedundantUsingDirective RedundantNameQualifier ConvertIfStatementToSwitchStatement ConvertBitwiseOperationToSetFlag BuiltInTypeReferenceStyle
// ReSharper disable UnusedVariable RedundantAssignment ReplaceSubstringWithRangeIndexer ConvertTypeCheckPatternToNullCheck ArgumentsStyleAnonymousFunction
// ReSharper disable MemberCanBePrivate.Local AssignNullToNotNullAttribute DelegateSubtraction SpecifyACultureInStringConversionExplicitly
// ReSharper disable ConvertIfStatementToNullCoalescingAssignment UnusedMember.Local RedundantNameQualifier RedundantOverriddenMember RedundantCast
// ReSharper disable InterpolatedStringExpressionIsNotIFormattable InvocationIsSkipped UseIsOperator.1 CommentTypo ConvertIfStatementToReturnStatement
// ReSharper disable AccessToStaticMemberViaDerivedType NotResolvedInText IdentifierTypo ConvertToConstant.Local InconsistentlySynchronizedField
// ReSharper disable LocalFunctionHidesMethod PossibleNullReferenceException

internal sealed partial class WaveEditorForm : Form
{
    /// <summary>
    ///     Handler taking a new and a previous flag
    /// </summary>
    /// <param name="setNOW">New mode</param>
    /// <param name="old">Old mode</param>
    private delegate void BoolPairHandler(bool setNOW, bool old);

    /// <summary>
    ///     Handler taking a setting group type
    /// </summary>
    /// <param name="value">New group type</param>
    private delegate void ApplySettingsHandler(PrideRia.App.Settings.Settings.SettingGroupType value);

    /// <summary>
    ///     Cached handler for the closing form's protection branch: shows the wait cursor.
    /// </summary>
    private sealed class DelegateCache
    {
        internal static readonly DelegateCache Instance = new DelegateCache();
        internal static ProtectionGuard.SlotAction DefaultCursorHandler;

        internal void ShowWaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }
    }

    /// <summary>
    ///     Starts playback and updates the play and stop buttons.
    /// </summary>
    private async void StartPlayback()
    {
        // An async void method has no task for a caller to observe, so every exception must be
        // caught here or it escapes onto the UI thread.
        try
        {
            // Disabled before the await so a second click cannot start another playback while this
            // one is starting.
            PlayButton.Enabled = false;
            // Holding Alt when playback starts passes false to PlayAsync.
            var altNotPressed = (ModifierKeys != Keys.Alt);
            var err = await currentWave.PlayAsync(altNotPressed);
            var bOK = err == PrideRia.Services.Error.E_OK;
            // Play and Stop always end in opposite checked states; only a successful start leaves
            // Play checked.
            PlayButton.Checked = bOK;
            StopButton.Checked = !bOK;
            // Re-enabled from the player's busy state, not from the outcome.
            PlayButton.Enabled = !SoundPlayer.Busy;
            if (bOK)
            {
                // Success and failure use the same image keys but swap which image list each
                // button draws from.
                PlayButton.Image = IconImageList.Images[ResourceStrings.GetString(-782314932)];
                StopButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782314905)];
            }
            else
            {
                PlayButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782314932)];
                StopButton.Image = IconImageList.Images[ResourceStrings.GetString(-782314905)];
                ErrorHandler.HandleError(err);
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
}
