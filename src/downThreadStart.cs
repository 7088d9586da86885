/*
 * Runs downloads of resource and language files on worker threads, with the pacing done on the
 * main thread. downLoad resets the shared name table and the pending list, then raises
 * IsDownLoading. Update then calls ReDownLoad every frame. ReDownLoad starts a thread for each
 * file still marked 0, as long as the UpdateGD_asy thread count stays below its maximum, and marks
 * that file 1. Each thread builds an HttpHelper from a pipe-joined argument string and requests
 * the file from the version manager's download URL.
 */
using UnityEngine;
using System.Threading;
using System.Collections.Generic;

public class DownThreadStart : MonoBehaviour
{
    public string rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
    public string MD5_fileName = "dataMD5.ab";
    public  string Data_fileName = "data.ab";
    public string Depend_fileName = "bundleDepend.ab";

    private string DownLoadSavePath;
    private string DownLoadpath;

	public  static  bool IsDownLoading = false;

	public static 	Dictionary<string,int> DownLoadfileNames = new Dictionary<string, int>();
	private List<string> DownLoadList = new List<string> ();

	private bool DownLoadisLanguage;
	private int DoloadingNum;

	//下载语言文件包
	public void downLanguageFile(string LanguageName)
	{
        Game.CheckVersionMgr.LanguageDir = LanguageName;
        GameDebug.Log("下载语言："+ LanguageName,"MyDebug=");
		// A language download is a single file, the text data file, fetched under the directory
		// named by LanguageName.
		string[] fileNames = new string[] { Singleton<UpdateGD_asy>.Instance.textData_fileName };
        Singleton<UpdateGD_asy>.Instance.MaxTaskNUM = fileNames.Length;
		downLoad (Singleton<UpdateGD_asy>.Instance.rootPath, fileNames,LanguageName+"/",true);
	}

    //-----更新相关-------
    //从服务器下载
    void Update()
    {
        if (IsDownLoading)
        {
            ReDownLoad();
        }
    }

    //设置下载
    public void downLoad(string savePath, string[] fileNames, string path = "", bool isLanguage = false)
    {    
		GameDebug.Log("保存的地址:"+savePath+fileNames[0],"MyDebug=");
		GameDebug.Log("要下载的个数："+fileNames.Length,"MyDebug=");

		Game.CheckVersionMgr.DownLoadNum = fileNames.Length;
		DownLoadSavePath = savePath;

		DownLoadfileNames.Clear ();
		DownLoadList.Clear ();
        for (int i = 0; i < fileNames.Length; i++)
        {
			DownLoadList.Add(fileNames[i]);
			// Dictionary.Add throws on a repeated key, so fileNames must not contain duplicates.
			DownLoadfileNames.Add(fileNames[i],0);
        }
		DownLoadpath = path;
		DownLoadisLanguage = isLanguage;
		DoloadingNum = 0;
		IsDownLoading = true;
    }
	

	private void ReDownLoad()
	{
		if ((Singleton<UpdateGD_asy>.Instance.MaxThreadNUM > Singleton<UpdateGD_asy>.Instance.ThreadNUMnow) ){
			string save_path= DownLoadSavePath;
			for(int m=0;m<DownLoadList.Count;m++){
				// Once the thread count reaches the maximum the scan returns, and the remaining
				// files are tried again in a later frame.
				if(Singleton<UpdateGD_asy>.Instance.MaxThreadNUM > Singleton<UpdateGD_asy>.Instance.ThreadNUMnow){				
					// 0 means not yet started; the entry is set to 1 once its thread is launched,
					// so later frames skip it.
					if(DownLoadfileNames.ContainsKey(DownLoadList[m])&& DownLoadfileNames[DownLoadList[m]]==0){	
						DoloadingNum++;	
						Singleton<UpdateGD_asy>.Instance.ThreadNUMnow++;	
						GameDebug.Log("执行一次下载"+Singleton<UpdateGD_asy>.Instance.ThreadNUMnow+"DoloadingNum:"+DoloadingNum,"MyDebug=");										
						if(DownLoadList[m]==Singleton<UpdateGD_asy>.Instance.textData_fileName){//下载语言文件 start 
							Thread threadLanguage = new Thread(DownAssetLanugae);
							// Arguments are joined as savePath|fileName|1|path|index|count; e.g.
							// data.ab at index 0 of 3 gives savePath|data.ab|1|path|0|3.
							threadLanguage.Start(save_path +"|"+ DownLoadList[m]+"|"+1+"|"+DownLoadpath+"|"+m+"|"+DownLoadList.Count);							
						}else{//下载资源文件 start 										
							Thread thread = new Thread(DownAsset);
							thread.Start(save_path +"|"+ DownLoadList[m]+"|"+1+"|"+DownLoadpath+"|"+m+"|"+DownLoadList.Count);
						}
						DownLoadfileNames[DownLoadList[m]] = 1;
					}
				}else{
                    return;
				}
			}
		}
	}

	//下载语言文件
	private void DownAssetLanugae(object  file){
		// Splits on the first character of the string, '|', so fields come back in the order they
		// were joined; the URL uses LanguageDir rather than the path field.
		string[] files = file.ToString().Split("|"[0]);
        HttpHelper http = new HttpHelper(files[0], true, files[1], files[4], files[5]);
        http.AsyDownLoad(Game.CheckVersionMgr.GetDownUrl() + Game.CheckVersionMgr.LanguageDir + "/" + files[1], files[1]);
	}

    //下载资源文件
	private void DownAsset(object file)
    {
        string[] files = file.ToString().Split("|"[0]);

        HttpHelper http = null;

        // ReDownLoad always sends 1 in this field, so the second branch runs and passes index and
        // count; 0 would pass empty strings instead.
        switch (int.Parse(files[2]))
        {
            case 0:
				http = new HttpHelper(files[0], false, files[1],string.Empty,string.Empty);
                break;
            case 1:
				http = new HttpHelper(files[0], true, files[1],files[4],files[5]);
                break;
        }
		http.AsyDownLoad(Game.CheckVersionMgr.GetDownUrl()+files[1], files[1]);
    }
}
