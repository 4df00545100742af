using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using ZLib;
using MelroLix.ARpg.Game;
using System.Collections;
using System.IO;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Config;

namespace MelroLix.ARpg.Engine
{
    public class WWWObjectManager : MonoBehaviour
    {

        const string recordDataUrl = "http://203.0.113.10:1458/MyService.asmx/WriteUserMsg?";//记录数据的url
        /// <summary>
        /// Form field name under which OnSendRecordData posts its record.
        /// </summary>
        const string recordDataKey = "str";//记录数据的key form里面拼接出来的
        
        static WWWObjectManager instance = null;
        /** 加载assetinfo的相对路径 */
        static string AssetInfoPath = "System/AssetInfo.txt";

        miniLoader loadTip;
        private GameObject logo;
        /** 加载资源列表信息管理 */
        LoadAssetManager lm = new LoadAssetManager();
        /// <summary>
        /// Read through ResourceLoad.AssetInfoLoadOver and set true by the completion action in
        /// LoadTableTextOnOver.
        /// </summary>
        private bool m_bAssetInfoLoadOver = false;


        private float time;
        /// <summary>
        /// 也没有用到。。
        /// </summary>
        private OnLoadOverInfo info;

        private static Dictionary<string, int> kg;

        /// <summary>
        /// Returns null until Awake has run on the component.
        /// </summary>
        public static WWWObjectManager GetInst()
        {
            return instance;
        }

        /// <summary>
        /// value is ignored; the warning is forwarded to LoadRESManager.
        /// </summary>
        public void MemoryWaming(string value)
        {
            LoadRESManager.GetIns().MemoryWarning();
        }

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Coroutine that instantiates the logo prefab under the UI camera, then loads
        /// other/splash.png from the local resource url. The texture is applied only when WWW
        /// reports no error, and hideTip is started either way.
        /// </summary>
        public IEnumerator showTip(string tip)
        {
            logo = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("logoEff/TSHD_logo")) as GameObject;
            UITexture ui = logo.transform.FindChild("Anchor/InitBg").GetComponent<UITexture>();
            logo.transform.parent = UIWindowContorl.GetInstance().UiCamera.transform;
            logo.transform.localScale = Vector3.one;
            string path = Path.Combine(ResmgrNative.Instance.localurl, "other/splash.png");
            WWW w = new WWW(path);
            yield return w;
            if (string.IsNullOrEmpty(w.error))
            {
                ui.mainTexture = w.texture;
            }
            StartCoroutine(hideTip());
        }
        /// <summary>
        /// 更新loading提示
        /// </summary>
        /// <param name="t"></param>
        public void updateLoading(string t, string Append = "")
        {
            // Unknown codes leave ret empty, so the loading text is cleared; Append is used only
            // by code "7", as the {0} argument.
            string ret = string.Empty;
            switch (t)
            {
                case "0": ret = StringUtil.GetText("Đang cập nhật dữ liệu"); break;
                case "1": ret = StringUtil.GetText("Đang kiểm tra cấp Đấu Khí, vui lòng chờ"); break;
                case "2": ret = StringUtil.GetText("Đang tải..."); break;
                case "3": ret = StringUtil.GetText("Đang chuẩn bị dữ liệu"); break;
                case "4": ret = StringUtil.GetText("Đang kiểm tra cấp nhật dữ liệu"); break;
                case "5": ret = StringUtil.GetText("Đang tải cấu hình game"); break;
                case "6": ret = StringUtil.GetText("Đang tải Diễn Võ"); break;
                case "7": ret = StringUtil.GetText("Đang tải dữ liệu, không tốn dung lượng {0}", Append); break;
            }
            LoadingWindowManager.GetInst().SetText(ret);
        }
        /// <summary>
        /// 更新进度条
        /// </summary>
        /// <param name="tip"></param>
        public void updateLoading(float tip)
        {
            LoadingWindowManager.GetInst().SetProgress(tip);
        }
        /// <summary>
        /// 隐藏
        /// </summary>
        /// <returns></returns>
        public IEnumerator hideTip()
        {
            // The logo stays for five seconds, and the login server host lookup starts only after
            // the logo is destroyed.
            yield return new WaitForSeconds(5);
            Destroy(logo);
            logo = null;
            LoginWindowManager.GetInstance().ServerManager.getHost(ConstantConfig.SERVER_HOST_STR);
        }
        /// <summary>
        /// Text code "7" and zero progress are shown and ConfigP is reset before the AssetInfo
        /// request starts; then the wait window opens with its animation.
        /// </summary>
        public void BeginInit()
        {
            updateLoading("7", string.Empty);
            updateLoading(0f);
            LoginHelper.GetInstace().ConfigP = 0f;
            LoadAssetInfoXml();
            WaitWindowManager.GetInstance().Open();
            WaitWindowManager.GetInstance().WaitAnimCon(true);
        }

        private void LoadAssetInfoXml()
        {
            LoadTable(AssetInfoPath, LoadTableTextOnOver, LoadAssetType.Asset);
        }

        /// <summary>
        /// Strips a leading PathSuff, switches to forward slashes and replaces the extension with
        /// GameResource's ResourceExtension. The last dot is taken anywhere in the path, so
        /// "UI/Bag.prefab" becomes "UI/Bag" plus the extension, while "v1.2/Bag" becomes "v1" plus
        /// the extension.
        /// </summary>
        public string HandlePath(string path)
        {
            path = ReplaceString(path);
            path = HandleExtension(path);
            return path;
        }

        private string ReplaceString(string path)
        {
            // An empty PathSuff matches every path and removes nothing.
            if (path.StartsWith(ConstantConfig.PathSuff))
            {
                path = path.Remove(0, ConstantConfig.PathSuff.Length);
            }
            return path.Replace('\\', '/');
        }

        private string HandleExtension(string path)
        {
            StringBuilder s = new StringBuilder();
            int pos = path.LastIndexOf('.');
            if (pos == -1)
            {
                s.Append(path);
                s.Append(GameResource.GetInst().ResourceExtension);
            }
            else
            {
                s.Append(path.Substring(0, pos));
                s.Append(GameResource.GetInst().ResourceExtension);
            }
            return s.ToString();
        }
        /// <summary>
        /// 资源信息是否加载完成
        /// </summary>
        public bool AssetInfoLoadOver
        {
            get { return m_bAssetInfoLoadOver; }
            set { m_bAssetInfoLoadOver = value; }
        }

        private enum LoadAssetType
        {
            Asset, Scene
        }

        /// <summary>
        /// 扫描AssetInfo成功后调用回调函数
        /// </summary>
        /// <param name="text"></param>
        private void LoadTableTextOnOver(string text, object parameter)
        {
            // On empty text, the version entry for the .bytes path, if any, is switched to the
            // remote copy and loaded again, with this method as the callback; with no entry, only
            // the error is logged.
            if (string.IsNullOrEmpty(text))
            {
                string path = AssetInfoPath.Replace(".txt", ".bytes");
                var info = ResmgrNative.Instance.GetResInfo(path);
                Debug.LogError("配置资源有问题，不能加载 " + path + "  " + info);
                if (info != null) //如果是bug更新 缓存的有问题  让它重新下载远端的
                {
                    info.state = LocalVersion.ResState.ResState_UseRemote;	
                    LoadTable(path, LoadTableTextOnOver, LoadAssetType.Asset);
                }
                return;
            }

            LoginHelper.GetInstace().ConfigP = 0.05f;

            // parameter must be a boxed LoadAssetType; only Asset is handled, so Scene results are
            // dropped.
            LoadAssetType loadAssetType = (LoadAssetType)parameter;
            System.Action<object> fun = (obj) =>
            {
                AssetInfoLoadOver = true;
                ResmgrNative.Instance.SaveAllGROUP();

                LoadingWindowManager.GetInst().loadTxt();
            };

            switch (loadAssetType)
            {               
                case LoadAssetType.Asset:
                    TableManager.TableInitAssetInfo(text, fun);
                    break;
            }
        }

        /// <summary>
        /// ".txt" becomes ".bytes" before the request. The loader's extra tag and path arguments
        /// are dropped, and obj is passed back unchanged.
        /// </summary>
        public void LoadTable(string path, TableNode.OnLoadOver onLoadOver, object obj)
        {
            path = path.Replace(".txt",".bytes");

            System.Action<string,string,string> fds = (text, tag, pt) => 
            {
                onLoadOver(text, obj);
            };

            ResVerMagager.instance.loadString(path, fds );
        }

        /// <summary>
        /// 记录数据
        /// </summary>
        /// <param name="indexId">id列表的索引</param>
        /// <param name="id">表中的id</param>
        public void StartSendRecordData(int indexId,int id)
        {
            // Fire-and-forget: the coroutine runs on this component and nothing is returned to the
            // caller.
            StartCoroutine(OnSendRecordData(indexId,id));
        }
        /// <summary>
        /// 记录数据
        /// </summary>
        /// <param name="indexId">id列表的索引</param>
        /// <param name="id">表中的id</param>
        /// <returns></returns>
        IEnumerator OnSendRecordData(int indexId, int id)
        {
            // The posted value joins indexId, id and the device model with "=", so indexId 3 and
            // id 1001 on model "X" give "3=1001=X". The response is not read, and the request is
            // disposed once it finishes.
            WWWForm form = new WWWForm();
            form.AddField(recordDataKey, string.Format("{0}={1}={2}", indexId, id, SystemInfo.deviceModel));

            WWW www = new WWW(recordDataUrl, form);
            yield return www;
            form = null;
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
        }
    }
}
