using System;
using System.Text;
using System.IO;
using System.Net;
using System.Xml;
using System.Diagnostics;
using System.Threading;

internal sealed class VersionChecker {
    private bool isReady;
    private string errorMessage;
    private int majorVersion;
    private int minorVersion;
    private string versionText;
    private string releaseDate;
    private string downloadUrl;
    private string checksum;
    private string changelog;
    internal VersionChecker(FileEncryptor cryptoHelper, WebProxy wpProxy)
    {
        SetReady(false);
        SetErrorMessage(null);
        string strXmlContent = ReadWebContent(cryptoHelper, wpProxy);
        if (string.IsNullOrEmpty(strXmlContent) == false) {
            ParseContent(strXmlContent, ReadLocalProductInfo());
            UpdateReady();
            if (IsReady() == false) {
                ParseContent(strXmlContent, ResourceStrings.GetString(-782320589));
                UpdateReady();
            }
        }
    }
    internal bool IsReady()
    {
        return isReady;
    }
    private void SetReady(bool blnValue)
    {
        isReady = blnValue;
    }
    internal string GetErrorMessage()
    {
        return errorMessage;
    }
    private void SetErrorMessage(string strValue)
    {
        errorMessage = strValue;
    }
    internal int GetMajorVersion()
    {
        return majorVersion;
    }
    private void SetMajorVersion(int intValue)
    {
        majorVersion = intValue;
    }
    internal int GetMinorVersion()
    {
        return minorVersion;
    }
    private void SetMinorVersion(int intValue)
    {
        minorVersion = intValue;
    }
    internal string GetVersionText()
    {
        return versionText;
    }
    private void SetVersionText(string strValue)
    {
        versionText = strValue;
    }
    internal string GetReleaseDate()
    {
        return releaseDate;
    }
    private void SetReleaseDate(string strValue)
    {
        releaseDate = strValue;
    }
    internal string GetDownloadUrl()
    {
        return downloadUrl;
    }
    private void SetDownloadUrl(string strValue)
    {
        downloadUrl = strValue;
    }
    internal string GetChecksum()
    {
        return checksum;
    }
    private void SetChecksum(string strValue)
    {
        checksum = strValue;
    }
    internal string GetChangelog()
    {
        return changelog;
    }
    private void SetChangelog(string strValue)
    {
        changelog = strValue;
    }
    private string ReadWebContent(FileEncryptor cryptoHelper, WebProxy wpProxy)
    {
        string strContentFromWeb;
        int intReadTries = 0;
        strContentFromWeb = string.Empty;
        string c_UrlWebContent = ResourceStrings.GetString(-782320564);
        HttpWebRequest hwrHttpRequest;
        HttpWebResponse hwrHttpResponse;
        Stream streamResponse;
        StreamReader swrReaderReceipt;
        try {
            while (string.IsNullOrEmpty(strContentFromWeb) && ++intReadTries <= 3) {
                hwrHttpRequest = (HttpWebRequest)WebRequest.Create(c_UrlWebContent);
                if (wpProxy != null) {
                    hwrHttpRequest.Proxy = wpProxy;
                }
                hwrHttpRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                hwrHttpResponse = (HttpWebResponse)hwrHttpRequest.GetResponse();

#if TRACE
                Trace.TraceInformation(string.Format(ResourceStrings.GetString(-782320757), hwrHttpResponse.StatusCode));
#endif

                if (hwrHttpResponse.StatusCode == HttpStatusCode.OK) {
                    streamResponse = hwrHttpResponse.GetResponseStream();
                    using (swrReaderReceipt = new StreamReader(streamResponse, Encoding.UTF8)) {
                        strContentFromWeb = swrReaderReceipt.ReadToEnd();
                        strContentFromWeb = cryptoHelper.DecryptText(strContentFromWeb, ResourceStrings.GetString(-782320691));
                    }
                }
                Thread.Sleep(500);
            }
            if (intReadTries > 3) {
#if TRACE
                Trace.TraceInformation(ResourceStrings.GetString(-782320668));
#endif
            }
        } catch (Exception Ex) {
            SetErrorMessage(Ex.Message);
        }
        return strContentFromWeb;
    }
    private void ParseContent(string strWebContent, string strLocalProdInfo)
    {
        XmlDocument xmlDocWebSiteContent = new XmlDocument();
        xmlDocWebSiteContent.XmlResolver = null;
        xmlDocWebSiteContent.LoadXml(strWebContent);
        XmlNode xnWebProdContentRoot = xmlDocWebSiteContent.DocumentElement;

        SetVersionText(GetNodeText(xnWebProdContentRoot, strLocalProdInfo, ResourceStrings.GetString(-782320872)));
        if (!string.IsNullOrEmpty(GetVersionText())) {
            string[] saVersionNumber = GetVersionText().Split('.');
            SetMajorVersion(int.Parse(saVersionNumber[1]));
            SetMinorVersion(int.Parse(saVersionNumber[2]));
        }
        SetDownloadUrl(GetNodeText(xnWebProdContentRoot, strLocalProdInfo, ResourceStrings.GetString(-782320851)));
        SetReleaseDate(GetNodeText(xnWebProdContentRoot, strLocalProdInfo, ResourceStrings.GetString(-782320836)));
        SetChecksum(GetNodeText(xnWebProdContentRoot, strLocalProdInfo, ResourceStrings.GetString(-782320817)));
        SetChangelog(GetNodeText(xnWebProdContentRoot, strLocalProdInfo, ResourceStrings.GetString(-782320814)));
    }
    private string GetNodeText(XmlNode xnParent, string strWebSiteFormat, string strLocalProdInfo)
    {
        string strNodeValue = string.Empty;
        XmlNode xnChild = xnParent.SelectSingleNode(strWebSiteFormat + strLocalProdInfo);
        if (xnChild != null) {
            strNodeValue = xnChild.InnerText;
        }
        return strNodeValue;
    }
    private void UpdateReady()
    {
        if (!string.IsNullOrEmpty(GetVersionText()) && !string.IsNullOrEmpty(GetDownloadUrl()) && !string.IsNullOrEmpty(GetChecksum()) && !string.IsNullOrEmpty(GetChangelog())) {
            SetReady(true);
        }
    }
    private string ReadLocalProductInfo()
    {
        string strFileContentsText = ResourceStrings.GetString(-782320589);
        string strPathWebContent = ResourceStrings.GetString(-782320793);

        if (File.Exists(strPathWebContent)) {
            Stream srFileStream = new FileStream(strPathWebContent, FileMode.Open, FileAccess.Read);
            using (StreamReader smReader = new StreamReader(srFileStream)) {
                strFileContentsText = smReader.ReadToEnd();
            }
        }
        return strFileContentsText;
    }
}
