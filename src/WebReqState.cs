/*
 * Holds the state of one download: a 1024-byte read buffer, the target path and name, a response
 * and its stream, and two id strings. When isDown is true the constructor opens the target file,
 * creating it or truncating an existing one. Otherwise fs stays null.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;

internal class WebReqState
{
    public const int BufferSize = 1024;  //定义每次加载的缓存大小 

    public byte[] Buffer;
    public FileStream fs;//流
    public string fileName = string.Empty;  //下载名
    public Stream OrginalStream;
    public string path = string.Empty;
    public HttpWebResponse WebResponse;
    public string id = string.Empty;
    private bool isDown;
    public string maxID = string.Empty;

    public WebReqState(string path, bool isDown, string fileName,string id,string maxID)
    {
        this.path = path;
        Buffer = new byte[BufferSize];
        this.fileName = fileName;
        this.isDown = isDown;
        this.id = id;
        this.maxID = maxID;
        if (isDown)
        {
            // The sharing flags let other handles read, write or delete the file while this stream
            // holds it open.
            fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        }
        else
        {
            fs = null;
        }
    }
}
