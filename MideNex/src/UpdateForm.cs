/*
 * Runs a self-update dialog: when the form is shown it loads update information on a background
 * task, downloads the encrypted package to a temp file, decrypts it to a versioned path, checks
 * its hash and starts it. UpdateInfo fetches an encrypted XML document over HTTP, decrypts it and
 * reads the version, URL, hash and target path from it. UpdateForm waits for that load, then
 * drives the download, install and retry steps through its fields, which are filled one step at a
 * time and read by the next.
 */
#define TRACE

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

public sealed class UpdateForm : Form
{
	/// <summary>
	/// Replaced on every load. It is read only after the load task has finished inside the time
	/// limit.
	/// </summary>
	private UpdateInfo updateInfo;

	private FileDownloader downloader;

	/// <summary>
	/// First holds the temp file for the encrypted download, then the decrypted installer path set
	/// in InstallUpdate.
	/// </summary>
	private string downloadPath;

	/// <summary>
	/// Built once in the Shown handler before the first StartUpdate, so retries reuse the same
	/// proxy.
	/// </summary>
	private WebProxy proxy;

	private IContainer components;

	private ProgressBar progressBar;

	private Button cancelButton;

	private Label statusLabel;

	private Button retryButton;

	public UpdateForm()
	{
		InitializeComponent();
	}

	/// <summary>
	/// While a download runs, closing only cancels it and keeps the form open; the download's
	/// completion handler sees Cancelled and calls Close again.
	/// </summary>
	private void UpdateForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (downloader != null && downloader.IsDownloading())
		{
			downloader.CancelDownload();
			e.Cancel = true;
		}
	}

	private void Downloader_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		progressBar.Value = e.ProgressPercentage;
	}

	private void RetryButton_Click(object sender, EventArgs e)
	{
		StartUpdate();
	}

	/// <summary>
	/// On a retry this reloads the update information and downloads again from the start.
	/// </summary>
	private async void StartUpdate()
	{
		statusLabel.Text = StringResources.GetTextFourth();
		statusLabel.Refresh();
		progressBar.Value = 0;
		Task loadTask = Task.Factory.StartNew(RunLoadUpdateInfo);
		// Waits at most 100 seconds (100000 ms). On timeout the load task is left running and the
		// user is offered a retry.
		if (await Task.WhenAny(loadTask, Task.Delay(100000)) != loadTask)
		{
			if (!IsDisposed)
			{
				statusLabel.Text = "Unable to load update information. Please try again.";
				retryButton.Visible = true;
			}
			return;
		}
		// Rethrows any exception thrown while loading.
		await loadTask;
		// The form may have been closed during the wait.
		if (IsDisposed)
		{
			return;
		}
		// If it is not ready and no error message was recorded, neither branch runs and the status
		// text stays as set above.
		if (updateInfo.IsReady())
		{
			statusLabel.Text = StringResources.GetTextThird();
			statusLabel.Refresh();
			// The temp file is created empty here and is deleted in InstallUpdate after
			// decryption.
			downloadPath = Path.GetTempFileName();
			downloader = new FileDownloader(proxy);
			downloader.AddProgressChanged(Downloader_ProgressChanged);
			// Runs when the download ends. A cancel closes the form, and any other end goes
			// straight to install.
			downloader.AddRunWorkerCompleted(delegate(object sender, RunWorkerCompletedEventArgs e)
			{
				if (e.Cancelled)
				{
					Close();
				}
				else
				{
					InstallUpdate();
				}
			});
			downloader.StartDownload(updateInfo.GetDownloadUrl(), downloadPath);
		}
		else if (!string.IsNullOrEmpty(updateInfo.GetErrorMessage()))
		{
			statusLabel.Text = updateInfo.GetErrorMessage();
			statusLabel.Refresh();
		}
	}

	private void LoadUpdateInfo()
	{
		using (FileEncryptor encryptor = new FileEncryptor(StringResources.GetTextPrimary(), StringResources.GetTextSecondary()))
		{
			updateInfo = new UpdateInfo(encryptor, proxy);
		}
	}

	/// <summary>
	/// Decrypts the download to a new file named from the version, removes the encrypted copy, and
	/// runs the result only when its hash equals the one from the update XML.
	/// </summary>
	private void InstallUpdate()
	{
		progressBar.Visible = false;
		statusLabel.Text = StringResources.GetTextFifth();
		statusLabel.Refresh();
		// The encrypted file's path is kept so it can be deleted once downloadPath points at the
		// decrypted file.
		string source = downloadPath;
		downloadPath = string.Format(StringLookup.GetString(155609071), Path.GetTempPath(), updateInfo.GetMinorVersion(), updateInfo.GetBuildNumber());
		using (FileEncryptor encryptor = new FileEncryptor(StringResources.GetTextPrimary(), StringResources.GetTextSecondary()))
		{
			encryptor.DecryptFile(source, downloadPath, updateInfo.GetTargetPath());
			File.Delete(source);
			// Plain string equality, so the hash text in the XML must match the encryptor's output
			// format exactly.
			if (encryptor.ComputeFileHash(downloadPath) == updateInfo.GetExpectedHash())
			{
				Process.Start(downloadPath);
				Close();
			}
			else
			{
				statusLabel.Text = StringResources.GetTextSixth();
				retryButton.Visible = true;
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateForm));
		progressBar = new ProgressBar();
		cancelButton = new Button();
		statusLabel = new Label();
		retryButton = new Button();
		SuspendLayout();
		progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		progressBar.Location = new Point(12, 39);
		progressBar.Name = StringLookup.GetString(155608961);
		progressBar.Size = new Size(302, 18);
		progressBar.TabIndex = 0;
		cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(239, 71);
		cancelButton.Name = StringLookup.GetString(155609023);
		cancelButton.Size = new Size(75, 23);
		cancelButton.TabIndex = 1;
		cancelButton.Text = StringLookup.GetString(155609007);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += delegate
		{
			Close();
		};
		statusLabel.AutoSize = true;
		statusLabel.Location = new Point(12, 9);
		statusLabel.Name = StringLookup.GetString(155608144);
		statusLabel.Size = new Size(117, 13);
		statusLabel.TabIndex = 2;
		statusLabel.Text = StringLookup.GetString(155608128);
		retryButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		retryButton.Location = new Point(158, 71);
		retryButton.Name = StringLookup.GetString(155608165);
		retryButton.Size = new Size(75, 23);
		retryButton.TabIndex = 3;
		retryButton.Text = StringLookup.GetString(155608084);
		retryButton.UseVisualStyleBackColor = true;
		retryButton.Visible = false;
		retryButton.Click += RetryButton_Click;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = cancelButton;
		base.ClientSize = new Size(326, 106);
		base.Controls.Add(retryButton);
		base.Controls.Add(statusLabel);
		base.Controls.Add(cancelButton);
		base.Controls.Add(progressBar);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.Icon = (Icon)resources.GetObject(StringLookup.GetString(155608088));
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = StringLookup.GetString(155608073);
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = StringLookup.GetString(155608121);
		base.FormClosing += UpdateForm_FormClosing;
		Shown += delegate
		{
			proxy = ProxySettings.GetInstance().CreateWebProxy();
			StartUpdate();
		};
		ResumeLayout(false);
		PerformLayout();
	}

	private void RunLoadUpdateInfo()
	{
		LoadUpdateInfo();
	}
}
internal sealed class UpdateInfo
{
	private bool isReady;

	private string errorMessage;

	private int minorVersion;

	private int buildNumber;

	private string versionString;

	private string releaseNotes;

	private string downloadUrl;

	private string expectedHash;

	private string targetPath;

	/// <summary>
	/// Starts as not ready. It parses with the prefix from ReadNodePrefix, then again with the
	/// default prefix if the first pass leaves a required field empty.
	/// </summary>
	internal UpdateInfo(FileEncryptor encryptor, WebProxy proxy)
	{
		SetReady(false);
		SetErrorMessage(null);
		string text = DownloadUpdateXml(encryptor, proxy);
		if (!string.IsNullOrEmpty(text))
		{
			ParseUpdateXml(text, ReadNodePrefix());
			Validate();
			if (!IsReady())
			{
				// When no prefix file exists, both passes use the same lookup id.
				ParseUpdateXml(text, StringLookup.GetString(155608618));
				Validate();
			}
		}
	}

	internal bool IsReady()
	{
		return isReady;
	}

	private void SetReady(bool flag)
	{
		isReady = flag;
	}

	internal string GetErrorMessage()
	{
		return errorMessage;
	}

	private void SetErrorMessage(string s)
	{
		errorMessage = s;
	}

	internal int GetMinorVersion()
	{
		return minorVersion;
	}

	private void SetMinorVersion(int i)
	{
		minorVersion = i;
	}

	internal int GetBuildNumber()
	{
		return buildNumber;
	}

	private void SetBuildNumber(int i)
	{
		buildNumber = i;
	}

	internal string GetVersionString()
	{
		return versionString;
	}

	private void SetVersionString(string s)
	{
		versionString = s;
	}

	internal string GetReleaseNotes()
	{
		return releaseNotes;
	}

	private void SetReleaseNotes(string s)
	{
		releaseNotes = s;
	}

	internal string GetDownloadUrl()
	{
		return downloadUrl;
	}

	private void SetDownloadUrl(string s)
	{
		downloadUrl = s;
	}

	internal string GetExpectedHash()
	{
		return expectedHash;
	}

	private void SetExpectedHash(string s)
	{
		expectedHash = s;
	}

	internal string GetTargetPath()
	{
		return targetPath;
	}

	private void SetTargetPath(string s)
	{
		targetPath = s;
	}

	/// <summary>
	/// Makes up to three attempts, stopping at the first non-empty decrypted body. Any exception
	/// ends all attempts and its message becomes the error message, with an empty result returned.
	/// </summary>
	private string DownloadUpdateXml(FileEncryptor encryptor, WebProxy proxy)
	{
		int attempts = 0;
		string result = string.Empty;
		string requestUriString = StringLookup.GetString(155608775);
		try
		{
			while (string.IsNullOrEmpty(result) && (attempts = attempts + 1) <= 3)
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
				if (proxy != null)
				{
					request.Proxy = proxy;
				}
				// Bypasses caches so each attempt gets the current document.
				request.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
				HttpWebResponse response = (HttpWebResponse)request.GetResponse();
				Trace.TraceInformation(string.Format(StringLookup.GetString(155608706), response.StatusCode));
				if (response.StatusCode == HttpStatusCode.OK)
				{
					StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
					try
					{
						result = reader.ReadToEnd();
						result = encryptor.DecryptText(result, StringLookup.GetString(155608900));
					}
					finally
					{
						reader.Dispose();
					}
				}
				// Also runs after a successful attempt, before the loop condition ends it.
				Thread.Sleep(500);
			}
			if (attempts > 3)
			{
				Trace.TraceInformation(StringLookup.GetString(155608959));
			}
		}
		catch (Exception ex)
		{
			SetErrorMessage(ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Each field is read with nodePrefix joined to the node name; a missing node gives an empty
	/// string.
	/// </summary>
	private void ParseUpdateXml(string xml, string nodePrefix)
	{
		XmlDocument document = new XmlDocument();
		// With no resolver, LoadXml does not fetch external entities or DTDs.
		document.XmlResolver = null;
		document.LoadXml(xml);
		XmlNode documentElement = document.DocumentElement;
		SetVersionString(ReadNodeText(documentElement, nodePrefix, StringLookup.GetString(155608883)));
		if (!string.IsNullOrEmpty(GetVersionString()))
		{
			// The version needs at least three dot-separated numbers. For example, "2.5.130" gives
			// minor 5 and build 130.
			string[] array = GetVersionString().Split(new char[1] { '.' });
			SetMinorVersion(int.Parse(array[1]));
			SetBuildNumber(int.Parse(array[2]));
		}
		SetDownloadUrl(ReadNodeText(documentElement, nodePrefix, StringLookup.GetString(155608868)));
		SetReleaseNotes(ReadNodeText(documentElement, nodePrefix, StringLookup.GetString(155609047)));
		SetExpectedHash(ReadNodeText(documentElement, nodePrefix, StringLookup.GetString(155609030)));
		SetTargetPath(ReadNodeText(documentElement, nodePrefix, StringLookup.GetString(155609037)));
	}

	private string ReadNodeText(XmlNode root, string nodePrefix, string nodeName)
	{
		string result = string.Empty;
		XmlNode node = root.SelectSingleNode(nodePrefix + nodeName);
		if (node != null)
		{
			result = node.InnerText;
		}
		return result;
	}

	/// <summary>
	/// Only sets the ready flag and never clears it, so a success from the first parse pass stays
	/// set.
	/// </summary>
	private void Validate()
	{
		if (!string.IsNullOrEmpty(GetVersionString()) && !string.IsNullOrEmpty(GetDownloadUrl()) && !string.IsNullOrEmpty(GetExpectedHash()) && !string.IsNullOrEmpty(GetTargetPath()))
		{
			SetReady(true);
		}
	}

	/// <summary>
	/// The prefix comes from the file's whole contents, read as-is, when that file exists, or else
	/// from the default lookup.
	/// </summary>
	private string ReadNodePrefix()
	{
		string text = StringLookup.GetString(155608618);
		string path = StringLookup.GetString(155609086);
		if (File.Exists(path))
		{
			StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read));
			try
			{
				text = reader.ReadToEnd();
			}
			finally
			{
				reader.Dispose();
			}
		}
		return text;
	}
}
