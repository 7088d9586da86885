/*
 * Fetches a URL with a blocking HttpWebRequest and copies the response, one buffer at a time, into
 * the file stream held by its WebReqState. The constructor builds that state from the save path
 * plus the file name. Whatever the outcome, the file and response are closed and UpdateGD_asy's
 * ThreadNUMnow is lowered by one.
 */
using System;
using System.IO;
using System.Net;

/// <summary>
/// Downloads one file into the save folder on the calling (worker) thread, then frees its
/// download slot.
/// </summary>
public class HttpHelper
{
    private WebReqState state;

    public HttpHelper(string savePath, bool isDown, string fileName, string id, string maxID)
    {
        // The two strings are joined with no separator, so savePath must already end with one.
        state = new WebReqState(savePath + fileName, isDown, fileName, id, maxID);
    }

    public void AsyDownLoad(string url, string fileName)
    {
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            state.WebResponse = (HttpWebResponse)request.GetResponse();
            state.OrginalStream = state.WebResponse.GetResponseStream();
            int read;
            while ((read = state.OrginalStream.Read(state.Buffer, 0, WebReqState.BufferSize)) > 0)
            {
                if (state.fs != null)
                {
                    state.fs.Write(state.Buffer, 0, read);
                }
            }
        }
        catch (Exception e)
        {
            // The exception is logged and not rethrown, so the method returns normally on failure
            // too.
            GameDebug.Log("download failed " + url + ": " + e.Message, "MyDebug=");
        }
        finally
        {
            if (state.fs != null)
            {
                state.fs.Close();
            }
            if (state.WebResponse != null)
            {
                state.WebResponse.Close();
            }
            // Runs on success and failure alike, under a lock on the shared singleton.
            lock (Singleton<UpdateGD_asy>.Instance)
            {
                Singleton<UpdateGD_asy>.Instance.ThreadNUMnow--;
            }
        }
    }
}
