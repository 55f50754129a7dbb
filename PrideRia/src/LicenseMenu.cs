/*
 * Gives static entry points for license menu actions: checking activation, showing license and
 * about dialogs, and moving license files between folders. Most methods send exceptions to
 * ExceptionHandler, while CheckLicense and ShowLicenseInfo discard them silently. CheckLicense and
 * ShowLicenseInfo end with RefreshActivation, which is guarded by the slocker instance and records
 * a verified state so that later calls return at once.
 */
using System;
using System.Windows.Forms;

using IxvoRix;

using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.Services.UI;


internal static class LicenseMenu {
    internal static void CheckLicense() {
        try {
            // Activated installs check the trial state while showing the app-starting cursor;
            // other installs go through HandleLicenseStatus.
            if (ProtectionGuard.IsActivated()) {
                using (var CursorKeeper = new CursorKeeper(Cursors.AppStarting))
                    ProtectionGuard.CheckTrialState();
            } else
                HandleLicenseStatus();

            RefreshActivation(200);
        } catch {}
    }

    internal static void ShowLicenseInfo() {
        try {
            if (ProtectionGuard.QueryLicenseValid()) {
                // A hardware id of 1 shows a warning in place of the license dialog.
                if (ProtectionGuard.GetHardwareId() == 1)
                    ErrorHandler.HandleWarning(Warning.W_BKLIC_2);
                else {
                    using (LicenseDialog LicenceDialog = new LicenseDialog())
                        LicenceDialog.ShowDialog();
                    RefreshActivation(200);
                }
            } else
                ErrorHandler.HandleWarning(Warning.W_BKLIC_1);
        } catch {}
    }

    internal static void HandleLicenseStatus() {
        long status = ProtectionGuard.GetProductHash();
        // Status 0 warns and status 2 shuts the application down; any other value does nothing.
        switch (status) {
            case 0:
                ErrorHandler.HandleWarning(Warning.W_BKLIC_3);
                break;
            case 2:
                AppLifecycle.Shutdown();
                break;
        }
    }

    internal static void ShowAboutDialog() {
        try {
            using (ActivationForm AboutDialog = new ActivationForm())
                AboutDialog.ShowDialog();
        } catch(Exception Exception) {
            ExceptionHandler.HandleException(Exception);
        }
    }

    internal static void TransferFromFolderPrimary() {
        try {
            string Folder = PathUtil.GetFolder(Resources2.StringResource417());
            // A cancelled folder choice gives null or empty, and then nothing is done.
            if (!string.IsNullOrEmpty(Folder)) {
                var Path = Folder+Resources2.StringResource420();
                // Slot 0 is validated here; TransferFromFolderSecondary does the same with slot 1.
                Error Result = (Error)ProtectionGuard.ValidateKey(0, ProtectionGuard.GetProductId(), Path);
                if (Result != Error.E_NONE)
                    ErrorHandler.HandleError(Result);
                else
                    ErrorHandler.HandleMessage(Messages.M_TRANSFER_4);
            }
        } catch(Exception Exception) {
            ExceptionHandler.HandleException(Exception);
        }
    }

    internal static void TransferFromFolderSecondary() {
        try {
            string Folder = PathUtil.GetFolder(Resources2.StringResource418());
            if (!string.IsNullOrEmpty(Folder)) {
                var Path = Folder+Resources2.StringResource420();
                Error Result = (Error)ProtectionGuard.ValidateKey(1, ProtectionGuard.GetProductId(), Path);
                if (Result != Error.E_NONE)
                    ErrorHandler.HandleError(Result);
                else
                    ErrorHandler.HandleMessage(Messages.M_TRANSFER_5);
            }
        } catch (Exception Exception) {
            ExceptionHandler.HandleException(Exception);
        }
    }

    internal static void CopyToAppDataFolder() {
        try {
            string Folder = PathUtil.GetFolder(Resources2.StringResource419());
            if(!string.IsNullOrEmpty(Folder)) {
                var SourcePath = Folder + Resources2.StringResource420();
                var TargetPath = PathUtil.GetAppDataPath() + ResourceStrings.GetString(-782348853) + Application.ProductName + ResourceStrings.GetString(-782343833);
                try {
                    // Overwrites any existing target file; the inner catch reports copy failures
                    // without reaching the outer handler.
                    System.IO.File.Copy(SourcePath, TargetPath, true);
                    ErrorHandler.HandleMessage(Messages.M_TRANSFER_6);
                } catch (Exception Exception) {
                    ExceptionHandler.HandleException(Exception);
                }
            }
        } catch (Exception Exception) {
            ExceptionHandler.HandleException(Exception);
        }
    }

    internal static void ShowUnregisteredError()
        => ErrorHandler.HandleError(Error.E_UNREGISTERED);

    private static bool RefreshActivation(short delay) {
        var Retval = false;
        // Once the verified state is set, this returns false without touching the guard again.
        if(ProtectionGuard.GetVerified()) Retval = false;
        else {
            slocker.Instance().Enter();
            // Registration is tried first, and activation only when registration fails.
            if(ProtectionGuard.ValidateRegistration(false)) Retval = ProtectionGuard.IsStateActive();
            else if(ProtectionGuard.ActivateLicense()) Retval = ProtectionGuard.IsActivated();

            slocker.Instance().Exit();
            // When neither attempt yields true, the verified state is set so that later calls skip
            // the work.
            if(!Retval) ProtectionGuard.SetVerifiedState(true);
        }

        return Retval;
    }
}
