/*
 * Shows a zipped commit log in a modal, behind a password prompt. Initialization puts the app
 * version in the title, shows the password field and hides the log. ShowCommitLog runs under a
 * progress indicator, waits one second, then compares the AES encryption of the entered password
 * with a stored string. A mismatch increments failedAttempts and shows an error. A match extracts
 * the first zip entry to a temp file, reads its text and switches the view from the password field
 * to the log.
 */
using System;
using System.IO.Compression;
using System.Threading.Tasks;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CommitLogController : BaseModalController<ICommitLogAdapter, CommitLogController>
    {
        private readonly IPersistence persistence;
        private readonly IPreferencesManager preferencesManager;
        private readonly IEventTracker eventTracker;

        /// <summary>
        /// Counts failures for the controller's lifetime and is never reset, not even after a
        /// correct password.
        /// </summary>
        private int failedAttempts;

        readonly byte[] key = new byte[32];
        readonly byte[] iv = new byte[16];
        readonly string encryptedPassword = "ENCRYPTED_PASSWORD_PLACEHOLDER";

        public CommitLogController(ICommitLogAdapter adapter) : base(adapter)
        {
            persistence = IoC.Resolve<IPersistence>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            eventTracker = IoC.Resolve<IEventTracker>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ViewTitle = "Commit log {0}".FormatUsing(preferencesManager.AppVersion);
            Adapter.ShowLogClicked = ShowCommitLog;
            Adapter.ShowPassword = true;
            Adapter.ShowLog = false;

            Adapter.Done = () =>
            {
                Adapter.CancelAndDismiss();
            };
        }

        private async Task ShowCommitLog()
        {
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                // The one-second wait runs before every check, whether the password is right or
                // wrong.
                await Task.Delay(1000);

                if (!CheckPassword())
                {
                    failedAttempts++;
                    if (failedAttempts >= 5)
                    {
                        await Adapter.ShowErrorMessageAsync("Too many failed attempts", "Invalid password");
                        Adapter.CancelAndDismiss();
                    }
                    await Adapter.ShowErrorMessageAsync("Invalid password", "Invalid password");
                }
                else
                {
                    Adapter.CommitLog = GetCommitLog();
                    Adapter.ShowLog = true;
                    Adapter.ShowPassword = false;
                }
            });
        }

        private bool CheckPassword()
        {
            // An empty password fails without being encrypted and still counts toward
            // failedAttempts.
            if (Adapter.Password.DoesNotHaveValue())
            {
                return false;
            }
            
            var encryptedEncodedPassword = AesUtils.Encrypt(Adapter.Password, key, iv);
            
            // The check passes only when the encrypted output matches the stored string exactly.
            return encryptedEncodedPassword == encryptedPassword;
        }

        private string GetCommitLog()
        {
            eventTracker.TrackEvent("ViewedCommitLog");
            string commitLogFile = null;

            try
            {
                // The using blocks dispose the adapter's stream along with the archive, so each
                // call needs a fresh stream.
                using (var stream = Adapter.CommitLogZipStream)
                using (var archive = new ZipArchive(stream))
                {
                    // An empty archive throws so it reaches the same catch and toast as any other
                    // read failure.
                    if (archive.Entries.None())
                        throw new Exception();

                    commitLogFile = persistence.GetTempFile();
                    // Only the first entry is read; any further entries in the zip are ignored.
                    archive.Entries[0].ExtractToFile(commitLogFile);

                    return persistence.ReadAllText(commitLogFile);
                }
            }
            catch
            {
                // On any failure the method returns null, and the caller still sets ShowLog to
                // true with that null log.
                Adapter.ShowToast("An error occurred retrieving the commit log");
                return null;
            }
            finally
            {
                // Runs after the text has been read or after a failure, so the temp copy is
                // removed either way.
                persistence.DeleteFileIfExists(commitLogFile);
            }
        }
    }
}
