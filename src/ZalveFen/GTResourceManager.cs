/*
 * Loads Unity assets by relative name and builds NGUI atlases, fonts and textures from them at
 * runtime, keeping the results in static dictionaries. When the bundle switch is on, assets come
 * from AssetBundles fetched with WWW and their main assets are cached by name. When it is off,
 * they are read by asset path. Every loader is a coroutine started on HRSceneManager's instance,
 * and ObjectHolder or GameObjectHolder carries its result back. Most loads funnel through
 * ResourcesLoadAsync, which holds a shared lock so they run one at a time. The public atlas and
 * font loaders must finish before RestoryRelevancePublicAsset, SetSpriteName or SetSpriteIcon can
 * find anything. The Unload and Clear methods release what the loaders built.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System;
using System.Collections.Generic;
using PublicClass;
namespace ZalveFen
{
    public class GTResourceManager
    {
        #region Dynamic
        /// <summary>
        /// 临时加载的TTF字体
        /// </summary>
        private static Font mDynamicFontTTF = null;
        #endregion

        #region 资源获取
        #region ResourcesLoad
        /// <summary>
        /// Maps the relative name passed to ResourcesLoadAsync to the main asset of that name's
        /// bundle, so a repeat request returns the same object without a download. An entry leaves
        /// the map only through UnloadAssetBundle with isAll true, or through ClearCachedResource.
        /// </summary>
        private static Dictionary<string, UnityEngine.Object> mCachedObject = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// Holds the bundle loaded for each name. The bundle is already unloaded with false right
        /// after its main asset is taken, but it stays here until UnloadAssetBundle calls Unload on
        /// it again and removes it.
        /// </summary>
        private static Dictionary<string, AssetBundle> mDicAssetBundle = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// True while a ResourcesLoadAsync call is inside its bundle step. Other callers wait frame
        /// by frame, but only for up to 2 seconds past mLastLoadTime.
        /// </summary>
        private static bool mLock = false; //同一时间内只允许加载一个MODEL 
        /// <summary>
        /// Real time in seconds, read from Time.realtimeSinceStartup when the lock was last taken.
        /// Waiting callers compare against it, so it is unaffected by Time.timeScale.
        /// </summary>
        private static float mLastLoadTime = 0.0f;
        /// <summary>
        /// Protected and exposed only through GetAnimSpeedUpFactor. Values above 1 speed animations
        /// up and values between 0 and 1 slow them down.
        /// </summary>
        protected static float mAnimSpeedUpFactor = 1.0f;  //动画加速(>1),减速(<1 >0)

        /// <summary>
        /// 日志开关
        /// </summary>
        private static bool mDebugLogSwitch = false;
        public static float GetAnimSpeedUpFactor()
        {
            return mAnimSpeedUpFactor;
        }
        public static void ExchangeDebugLogSwitch()
        {
            // Toggles the flag, so two calls restore the original state.
            mDebugLogSwitch = !mDebugLogSwitch;
        }
        /// <summary>
        /// Defaults to false. When false, ResourcesLoadAsyncAssetBundle reads assets under
        /// Assets/AssetBundle/Res by path. When true, it downloads "&lt;name&gt;.unity3d" bundles
        /// and uses mCachedObject.
        /// </summary>
        private static bool mAssetLoadFromBundleSwitch = false;


        public static void SetAssetLoadFromBundleSwitch(bool loadFromBundle)
        {
            mAssetLoadFromBundleSwitch = loadFromBundle;
        }

        public static bool GetAssetLoadFromBundleSwitch()
        {
            return mAssetLoadFromBundleSwitch;
        }

        /// <summary>
        /// 直接直接从Asset中加载
        /// </summary>
        public static void ResourcesLoadResources(ObjectHolder holder, string name, Type type)
        {
            // The name must contain a dot. LastIndexOf returns -1 without one, and Substring(0,
            // -1) throws ArgumentOutOfRangeException.
            holder.Name = name;
            // Drops the extension and prefixes the Resources subfolder, for example
            // "UI/MainPanel.prefab" becomes "Res/UI/MainPanel".
            string pathWithoutExt = string.Format("Res/{0}", name.Substring(0, name.LastIndexOf('.')));
            // Resources.Load returns null when nothing of that type exists at the path, so callers
            // test holder.obj.
            holder.obj = Resources.Load(pathWithoutExt, type);
        }

        /// <summary>
        /// Loads synchronously from Resources and then yields one frame before reporting a missing
        /// asset. It skips the lock, the bundle switch and the cache that ResourcesLoadAsync
        /// applies.
        /// </summary>
        private static IEnumerator ResourcesLoadAsyncResources(ObjectHolder holder, string name, Type type, List<string> dependencies)
        {
            ResourcesLoadResources(holder, name, type);
            yield return 1;
            if (holder.obj == null)
            {
                Debug.LogError(string.Format("ResourcesLoad Null/Name={0}", name));
            }
        }
        #endregion
 
        #region 2DUI公共资源--加载一个预制体
        /// <summary>
        /// 加载一个UI设计师预先做好的部分，该方法自动设置了Transform，但没有设置relative信息。
        /// </summary>
        /// <param name="assetBundleName"></param>
        /// <param name="cacheResource"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static IEnumerator CreateUIGameObjectAsync(GameObjectHolder holder, string assetBundleName, bool cacheResource, UnityEngine.Transform parent, bool relevance)
        {
            // Passes a null scene, so the instantiated labels and sprites are not registered with
            // any GTScene.
            yield return HRSceneManager.GetInstance().StartCoroutine(CreateUIGameObjectAsync(holder, assetBundleName, cacheResource, parent, relevance, null));
        }
        public static IEnumerator CreateUIGameObjectAsync(GameObjectHolder holder, string assetBundleName, bool cacheResource, UnityEngine.Transform parent, bool relevance,GTScene scene)
        {
            ObjectHolder objHolder = new ObjectHolder();
            // UI prefabs always come from the Resources folder through
            // ResourcesLoadAsyncResources, whatever the bundle switch is set to.
            yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsyncResources(objHolder, assetBundleName, typeof(GameObject), null));

            // On a failed load holder.obj is left as the caller set it, so the caller should set
            // it to null before the call.
            if (objHolder.obj != null)
            {
                holder.obj = GameObject.Instantiate(objHolder.obj) as GameObject;

                //parent
                if (parent != null)
                {
                    // Setting Transform.parent keeps the world position, so the local position,
                    // rotation and scale are reset afterwards to sit exactly at the parent's
                    // origin.
                    holder.obj.transform.parent = parent;
                }
                // Copies the prefab's name so the instance drops the "(Clone)" suffix that
                // Instantiate appends.
                holder.obj.name = objHolder.obj.name;
                holder.obj.transform.localPosition = UnityEngine.Vector3.zero;
                holder.obj.transform.localEulerAngles = UnityEngine.Vector3.zero;
                holder.obj.transform.localScale = UnityEngine.Vector3.one;

                if (relevance)
                {
                    // Waits one frame after instantiation before rebinding fonts and atlases on
                    // the new hierarchy.
                    yield return 1;
                    RestoryRelevancePublicAsset(holder.obj,scene);
                }
            }
        }
        #endregion

        #region 公共资源管理
        #region 动态生成的字体
        public static Font GetDynamicFontTTF()
        {
            return mDynamicFontTTF;
        }
        #endregion

        #region 公共图集PublicUI
        /// <summary>
        /// 目标Dic
        /// </summary>
        private static Dictionary<string, UIAtlas> mDicPublicUI = new Dictionary<string, UIAtlas>();

        /// <summary>
        /// 是否加载
        /// </summary>
        /// <returns></returns>
        public static bool GetPublicUIEnable()
        {
            // Returns true once any sprite name is registered. It counts sprite names, not
            // atlases.
            if (mDicPublicUI != null && mDicPublicUI.Count > 0)
            {
                return true;
            }
            return false;
        }

        public static List<string> GetListPublicUISpriteName()
        {
            // Builds a new list on each call, so callers may change it without touching the map.
            // Its order follows dictionary enumeration.
            List<string> list = new List<string>();
            foreach (string key in mDicPublicUI.Keys)
            {
                list.Add(key);
            }
            return list;
        }
        #endregion

        #region 图标工程亮代码使用Sprite,返朴代码使用ItemPrefab
        /// <summary>
        /// 设置图标
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, UIAtlas> mDicPublicIconTrue = new Dictionary<string, UIAtlas>();

        /// <summary>
        /// Holds the same sprite names as mDicPublicIconTrue, but each value is a gray-shader atlas
        /// that shares the colored atlas's texture. SetSpriteIcon picks between the two maps.
        /// </summary>
        private static Dictionary<string, UIAtlas> mDicPublicIconFalse = new Dictionary<string, UIAtlas>();

        /// <summary>
        /// 当不亮的时候比较亮,但不是足够亮
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="spriteName"></param>
        /// <param name="enable"></param>
        public static bool SetSpriteIcon(UISprite sprite, string spriteName, bool enable)
        {
            // A null sprite returns false without a log. An unknown name logs a warning and
            // returns false, leaving the sprite unchanged. Unlike SetSpriteName, it does not round
            // the size to even.
            if (sprite != null)
            {
                if (enable)
                {
                    if (mDicPublicIconTrue.ContainsKey(spriteName))
                    {
                        sprite.atlas = mDicPublicIconTrue[spriteName];
                        sprite.spriteName = spriteName;

                        return true;
                    }
                    else
                    {
                        Debug.LogWarning(string.Format("SetSpriteIcon Image not exist={0}", spriteName));
                    }
                }
                else
                {
                    if (mDicPublicIconFalse.ContainsKey(spriteName))
                    {
                        sprite.atlas = mDicPublicIconFalse[spriteName];
                        sprite.spriteName = spriteName;

                        return true;
                    }
                    else
                    {
                        Debug.LogWarning(string.Format("SetSpriteIcon Image not exist={0}", spriteName));
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 图标为TRUE的图集
        /// </summary>
        private static UIAtlas mPublicIconFlashEffectAtlas = null;

        /// <summary>
        /// Reassigned for each icon texture in DelayLoadAdditionalPublicAsset, so after several
        /// textures it holds the colored atlas of the last one processed.
        /// </summary>
        public static UIAtlas GetPublicIconFlashEffectAtlas()
        {
            return mPublicIconFlashEffectAtlas;
        }
        #endregion


        #region 加载StartGame阶段使用的公共图集
        /// <summary>
        /// Created on first use as the parent of every runtime-built atlas and font GameObject,
        /// which keeps them grouped under one object.
        /// </summary>
        private static Transform mParentTemp = null;
        public static IEnumerator DelayLoadLocalPublicFontAsset()
        {
            // Both public loaders create the parent when it is missing, so either one may run
            // first.
            if (mParentTemp == null)
            {
                GameObject go = new GameObject("ParentTemp");
                mParentTemp = go.transform;
            }

            float startTime = Time.time;
            #region 加载字体
            // Loads only once. Later calls skip the load and the timing log.
            if (mDynamicFontTTF == null)
            {
                ObjectHolder holder = new ObjectHolder();
                // Goes through ResourcesLoadAsync, so the lock and the bundle switch apply, and
                // holder.Name ends up as the path given here.
                yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holder, "Font/DynamicFont/DynamicFont1.ttf", typeof(Font)));

                if (holder.obj != null)
                {
                    // The font is kept only if the load produced a Font. Otherwise the cast leaves
                    // the field null.
                    mDynamicFontTTF = holder.obj as UnityEngine.Font ;
                    holder.obj = null;
                    // isAll false keeps the loaded Font alive and keeps its mCachedObject entry,
                    // while the bundle record is dropped.
                    UnloadAssetBundle(holder.Name, false);
                }

                float deltaTime = Time.time - startTime;
                startTime = Time.time;
                // Time.time is scaled game time, so this duration reflects Time.timeScale.
                Debug.Log(string.Format("Load DynamicFontTTF T={0}", deltaTime.ToString())); 
            }
            #endregion
        }

        public static IEnumerator DelayLoadLocalPublicUIAsset()
        {
            if (mParentTemp == null)
            {
                GameObject go = new GameObject("ParentTemp");
                mParentTemp = go.transform;
            }

            float startTime = Time.time;
            //加载公共图集
            #region 初始化字符串
            //如果没有PublicUI才进行初始化
            if (mDicPublicUI.Count < 1)
            {
                #region  加载PublicUI公共与PublicIcon
                // The outer check against mDicPublicUI makes this whole block run only while no
                // public sprite is registered yet.
                ObjectHolder holderPublicUITxt = new ObjectHolder();
                // The index file lists the texture names in use and the 9-slice border data for
                // their sprites.
                yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderPublicUITxt, "Public/PublicUIBorderData.txt", typeof(TextAsset)));

                if (holderPublicUITxt.obj != null)
                {
                    Dictionary<string, UnityEngine.Vector4> dicBorderData = new Dictionary<string, UnityEngine.Vector4>();
                    Dictionary<string, string> dicTexture = new Dictionary<string, string>();
                    // LoadBorderData's return value and out parameter replace both freshly created
                    // dictionaries. Only the keys of dicTexture are used, as texture names.
                    dicBorderData = PublicClass.PNGUIJson.LoadBorderData(holderPublicUITxt.obj as TextAsset, out dicTexture);

                    // Each texture name selects a pair, for example "Common" loads
                    // "Public/Common.png" and "Public/Common.txt".
                    foreach (string texName in dicTexture.Keys)
                    {
                        ObjectHolder holderTex = new ObjectHolder();
                        yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTex, string.Format("Public/{0}.png", texName), typeof(Texture)));

                        ObjectHolder holderTxt = new ObjectHolder();
                        yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTxt, string.Format("Public/{0}.txt", texName), typeof(TextAsset)));
                        // Both files must load. Otherwise no atlas is built for this name, but the
                        // unload calls below still run.
                        if (holderTex.obj != null && holderTxt.obj != null)
                        {
                            GameObject obj = new GameObject(texName);
                            if (mParentTemp != null)
                            {
                                obj.transform.parent = mParentTemp;
                            }
                            UIAtlas atlas = obj.AddComponent<UIAtlas>();

                            // Each atlas gets its own material using NGUI's standard colored
                            // transparent shader.
                            Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
                            mat.mainTexture = holderTex.obj as Texture;
                            atlas.spriteMaterial = mat;

                            // Fills the atlas's sprite list from the text file and applies the
                            // shared border data to the sprites.
                            PNGUIJson.LoadSpriteData(atlas, holderTxt.obj as TextAsset, dicBorderData);

                            //添加至公共图集引用Dic
                            for (int i = 0; i < atlas.spriteList.Count; i++)
                            {
                                UISpriteData spriteData = atlas.spriteList[i];
                                // The first atlas to register a sprite name keeps it. A later
                                // duplicate is logged and ignored.
                                if (!mDicPublicUI.ContainsKey(spriteData.name))
                                {
                                    mDicPublicUI.Add(spriteData.name, atlas);
                                }
                                else
                                {
                                    Debug.LogError(string.Format("Dic Exist={0}/TexName={1}", spriteData.name, texName));
                                }
                            }
                        }
                        // The texture is unloaded with isAll false because the material still
                        // references it. The text is unloaded with true, which also drops its
                        // cache entry, since the sprite data has already been parsed.
                        holderTex.obj = null;
                        UnloadAssetBundle(holderTex.Name, false);
                        holderTxt.obj = null;
                        UnloadAssetBundle(holderTxt.Name, true);
                    }
                }

                float deltaTime = Time.time - startTime;
                startTime = Time.time;
                Debug.Log(string.Format("Load PublicUI T={0}", deltaTime.ToString()));
                #endregion
            }

            if (mDicPublicIconTrue.Count < 1)
            {
                // Starts the icon load without waiting for it, so this coroutine can finish while
                // icons are still loading and SetSpriteIcon returns false until they exist.
                HRSceneManager.GetInstance().StartCoroutine(DelayLoadAdditionalPublicAsset());
            }
            #endregion
        }

        private static IEnumerator DelayLoadAdditionalPublicAsset()
        {
            float startTime = Time.time;

            #region  加载PublicIcon公共图标
            // Checked again here because the coroutine starts only after the earlier check and may
            // run while other loads are in progress.
            if (mDicPublicIconTrue.Count < 1)
            {
                ObjectHolder holderPublicIconTxt = new ObjectHolder();
                yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderPublicIconTxt, "Public/PublicIconBorderData.txt", typeof(TextAsset)));

                if (holderPublicIconTxt.obj != null)
                {
                    Dictionary<string, UnityEngine.Vector4> dicBorderData = new Dictionary<string, UnityEngine.Vector4>();
                    Dictionary<string, string> dicTexture = new Dictionary<string, string>();
                    // The icon index has the same format as the PublicUI index, and its texture
                    // names resolve under "Public/" in the same way.
                    dicBorderData = PublicClass.PNGUIJson.LoadBorderData(holderPublicIconTxt.obj as TextAsset, out dicTexture);

                    foreach (string texName in dicTexture.Keys)
                    {
                        ObjectHolder holderTex = new ObjectHolder();
                        yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTex, string.Format("Public/{0}.png", texName), typeof(Texture)));

                        ObjectHolder holderTxt = new ObjectHolder();
                        yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTxt, string.Format("Public/{0}.txt", texName), typeof(TextAsset)));
                        if (holderTex.obj != null && holderTxt.obj != null)
                        {
                            //亮的图集
                            GameObject obj = new GameObject(string.Format("{0}True", texName));
                            if (mParentTemp != null)
                            {
                                obj.transform.parent = mParentTemp;
                            }
                            UIAtlas atlas = obj.AddComponent<UIAtlas>();

                            Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
                            mat.mainTexture = holderTex.obj as Texture;
                            atlas.spriteMaterial = mat;

                            PNGUIJson.LoadSpriteData(atlas, holderTxt.obj as TextAsset, dicBorderData);

                            //添加至公共图集引用Dic
                            {
                                for (int i = 0; i < atlas.spriteList.Count; i++)
                                {
                                    UISpriteData spriteData = atlas.spriteList[i];
                                    // The first atlas wins on a duplicate sprite name, just as it
                                    // does for PublicUI.
                                    if (!mDicPublicIconTrue.ContainsKey(spriteData.name))
                                    {
                                        mDicPublicIconTrue.Add(spriteData.name, atlas);
                                    }
                                    else
                                    {
                                        Debug.LogError(string.Format("Dic Exist={0}/TexName={1}", spriteData.name, texName));
                                    }
                                }
                            }
                            // Overwritten on each loop pass, so the last texture's colored atlas
                            // is the one kept.
                            mPublicIconFlashEffectAtlas = atlas;

                            //暗的图集
                            GameObject objFalse = new GameObject(string.Format("{0}False", texName));
                            if (mParentTemp != null)
                            {
                                objFalse.transform.parent = mParentTemp;
                            }
  
                            UIAtlas atlasFalse = objFalse.AddComponent<UIAtlas>();

                            Material matFalse = new Material(Shader.Find("Unlit/Transparent Colored Gray"));
                            matFalse.mainTexture = holderTex.obj as Texture;
                            atlasFalse.spriteMaterial = matFalse;

                            PNGUIJson.LoadSpriteData(atlasFalse, holderTxt.obj as TextAsset, dicBorderData);

                            //添加至公共图集引用Dic
                            {
                                for (int i = 0; i < atlasFalse.spriteList.Count; i++)
                                {
                                    UISpriteData spriteData = atlasFalse.spriteList[i];

                                    if (!mDicPublicIconFalse.ContainsKey(spriteData.name))
                                    {
                                        mDicPublicIconFalse.Add(spriteData.name, atlasFalse);
                                    }
                                    else
                                    {
                                        Debug.LogError(string.Format("Dic Exist={0}/TexName={1}", spriteData.name, texName));
                                    }
                                }
                            }
                        }
                        // The texture must survive with isAll false because both materials use it.
                        // The parsed text is fully released.
                        holderTex.obj = null;
                        UnloadAssetBundle(holderTex.Name, false);
                        holderTxt.obj = null;
                        UnloadAssetBundle(holderTxt.Name, true);
                    }
                }

                float deltaTime = Time.time - startTime;
                startTime = Time.time;
                Debug.Log(string.Format("Load PublicIcon T={0}", deltaTime.ToString()));
            }
            #endregion
        }
        #endregion

        #region
        /// <summary>
        /// Rebinds a freshly instantiated hierarchy to the runtime-loaded public font and atlas.
        /// The true argument makes it include inactive children too. It returns at once for a null
        /// root.
        /// </summary>
        public static void RestoryRelevancePublicAsset(GameObject go,GTScene scene)
        {
            if (go == null)
            {
                return;
            }

            #region UILabel
            UILabel[] arrLabel = go.GetComponentsInChildren<UILabel>(true);
            if (arrLabel != null && arrLabel.Length > 0)
            {
                for (int i = 0, length = arrLabel.Length; i < length; i++)
                {
                    UILabel label = arrLabel[i];
                    // Compares the GameObject's tag with the enum member's name, so the tag string
                    // must match the enum name exactly.
                    if (label.gameObject.tag == PublicClass.PUBLICASSETTYPE.DynamicFont1.ToString())
                    {
                        // Both DynamicFont tags receive the same TTF font, which is null if the
                        // font loader has not finished.
                        label.trueTypeFont = mDynamicFontTTF;
                    }
                    else if (label.gameObject.tag == PublicClass.PUBLICASSETTYPE.DynamicFont2.ToString()) //暂时没有这样的字体显示效果 可以随意使用
                    {
                        label.trueTypeFont = mDynamicFontTTF;
                    }

                    // Every label is registered with the scene, whatever its tag.
                    if (scene != null)
                    {
                        scene.AddLabelToList(label);
                    }
                }
            }
            #endregion

            #region UISprite
            UISprite[] arrSprite = go.GetComponentsInChildren<UISprite>(true);
            if (arrSprite != null && arrSprite.Length > 0)
            {
                for (int i = 0, length = arrSprite.Length; i < length; i++)
                {
                    UISprite sprite = arrSprite[i];
                    // Only sprites tagged with the PublicUI name are rebound, looked up by the
                    // sprite name they already carry. A name not in mDicPublicUI leaves the sprite
                    // as it was.
                    if (sprite.gameObject.tag == PublicClass.PUBLICASSETTYPE.PublicUI.ToString())
                    {
                        SetSpriteName(sprite, sprite.spriteName);
                    }
                    else
                    {
                    }

                    if (scene != null)
                    {
                        // Every sprite is registered with the scene, tagged or not.
                        scene.AddSpritToList(sprite);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns false and changes nothing when the sprite is null or the name is not a
        /// registered public sprite.
        /// </summary>
        public static bool SetSpriteName(UISprite sprite, string spriteName)
        {
            if (sprite != null && mDicPublicUI.ContainsKey(spriteName))
            {
                sprite.atlas = mDicPublicUI[spriteName];
                sprite.spriteName = spriteName;

                // Rounds odd sizes up to even, for example a width of 37 becomes 38 while 40 stays
                // 40.
                if (sprite.width % 2 == 1) sprite.width++;
                if (sprite.height % 2 == 1) sprite.height++;
                return true;
            }
            return false;
        }
        #endregion
        #endregion

        public static IEnumerator ResourcesLoadAsync(ObjectHolder holder,
             string name, Type type)
        {
            // Uses no caching flag and no dependency list, and always goes through the lock.
            yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holder, name, type, false, null));
        }
        ///顺序是:先检查cache,之后根据情况尝试从网络加载或者从本地加载.
        ///name:资源名,格式为"model/stan_w_m_001.mesh", name不能以 / 开头或者结尾
        ///       对于网络更新 资源名需要包括asset bundle包名, 相对路径,这样回尝试用缓存中的assetbundle
        ///       注意文件名全部使用小写
        public static IEnumerator ResourcesLoadAsync(
            ObjectHolder holder,//返回加载结果
            string name, // name: model/stan_w_m_001.mesh
            Type type,//type:mesh
            bool cacheResource,
            List<string> dependencies)
        {
            // An empty name logs an error and ends before the lock is taken, so the lock state is
            // untouched.
            if (string.IsNullOrEmpty(name))
            {
                Debug.LogError("ResourcesLoadAsync Name is Null");
                yield break;
            }
            // Yields one frame per pass while another load holds the lock. For example, if the
            // lock was taken at 10.0 s, a caller arriving at 10.5 s waits until the lock is
            // released or until 12.0 s, and then proceeds anyway.
            while (mLock && Time.realtimeSinceStartup - mLastLoadTime < 2.0f)
            {
                yield return 0;
            }

            mLock = true;
            // Takes the lock and stamps the time so that waiting callers measure their 2-second
            // limit from this point.
            mLastLoadTime = Time.realtimeSinceStartup;

            // The nested StartCoroutine is yielded on, so the lock is held until the bundle step
            // fully completes.
            yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsyncAssetBundle(holder, name, type, dependencies));

            mLock = false;
        }

        //从AssetBundle中加载，但如果mAssetLoadFromBundleSwitch=false,则直接从Asset资源加载
        private static IEnumerator ResourcesLoadAsyncAssetBundle(ObjectHolder holder,
            string name,
            Type type,
            List<string> dependencies)
        {
            if (string.IsNullOrEmpty(name))
            {
                Debug.LogError("ResourcesLoadAsyncAssetBundle Name is Null");
                yield break;
            }

            // The name is recorded before any branch, so callers can pass holder.Name to
            // UnloadAssetBundle even after a failed load.
            holder.Name = name;

            // With the switch off, the asset path is built directly, for example
            // "Public/Common.png" becomes "Assets/AssetBundle/Res/Public/Common.png". This branch
            // neither reads nor fills mCachedObject.
            if (!mAssetLoadFromBundleSwitch) //强制从Asset中加载
            {
                //直接加载资源
                holder.obj = Resources.LoadAssetAtPath(string.Format("Assets/AssetBundle/Res/{0}", name), type);
                if (holder.obj == null)
                {
                    Debug.LogWarning(string.Format("GTR:LoadAssetAtPath Fail={0}", name)); 
                }
                yield break;
            }


            #region 从bundle中加载
            float beginloadtime = Time.realtimeSinceStartup;

            // A cache hit hands back the same object instance that earlier callers received, with
            // no download.
            if (mCachedObject.ContainsKey(name))
            {
                UnityEngine.Object obj;
                mCachedObject.TryGetValue(name, out obj);
                holder.obj = obj;
                if (mDebugLogSwitch)
                {
                    Debug.Log(string.Format("GTR:LoadFinshFromCache={0}", name));
                }
                yield break;
            }

            // The extension is kept and ".unity3d" is appended, for example "Public/Common.png"
            // asks for "/Res/Public/Common.png.unity3d". An empty result skips straight to the
            // failure log.
            string bundlePath = ABResource.GetWWWLoadPathByRelativePath(string.Format("/Res/{0}.unity3d", name));

                if (!string.IsNullOrEmpty(bundlePath))
                {
                    WWW www = new WWW(bundlePath);
                    // Yielding a WWW suspends the coroutine until the download ends.
                    yield return www;

                    if (www.isDone)
                    {
                        AssetBundle assetBundle = www.assetBundle;
                        if (assetBundle != null)
                        {
                            //bundle管理
                            if (!mDicAssetBundle.ContainsKey(name))
                            {
                                mDicAssetBundle.Add(name, assetBundle);
                            }

                            //在安卓平台上mainAsset可能为空
                            UnityEngine.Object assetObject = assetBundle.mainAsset;
                            if (assetObject != null)
                            {
                                // The indexer overwrites any earlier entry for the same name.
                                mCachedObject[name] = assetObject;
                                holder.obj = assetObject;
                            }
                            else
                            {
                                Debug.LogWarning(string.Format("GTR2:assetBundle.mainAsset is null/Name={0}/Path={1}", name, bundlePath));
                            }

                            // Unload(false) releases the bundle's contents while keeping the
                            // extracted main asset usable, which is why that asset was cached
                            // first.
                            assetBundle.Unload(false);
                            if (mDebugLogSwitch)
                            {
                                Debug.Log(string.Format("GTR:LoadFinshAssetBundle={0}(T={1})", bundlePath,
                                    (Time.realtimeSinceStartup - beginloadtime).ToString()));
                            }
                            // When mainAsset is null, this exit is still taken, so holder.obj
                            // stays as it was and is not set to null.
                            yield break;
                        }
                    }
                }

                //没有找到任何资源,返回null
                Debug.LogWarning(string.Format("GTR:Load Fail#name={0}#bundlePath={1}", name, bundlePath));
                holder.obj = null;
            #endregion
            }

        /// <summary>
        /// isAll true also removes the cached main asset and unloads the bundle with true, which
        /// destroys assets loaded from it. Names that have no recorded bundle, which includes every
        /// load made with the switch off, only affect the cache.
        /// </summary>
        public static void UnloadAssetBundle(string name, bool isAll)//isAll一般用false
        {
            if (string.IsNullOrEmpty(name))
            {

                return;
            }

            if (isAll && mCachedObject.ContainsKey(name))
            {
                mCachedObject.Remove(name);
            }

            if (mDicAssetBundle.ContainsKey(name))
            {
                AssetBundle ab = mDicAssetBundle[name];

                if (ab != null)
                {
                    ab.Unload(isAll);
                }
                mDicAssetBundle.Remove(name);

                if (mDebugLogSwitch)
                {
                    Debug.Log(string.Format("UnloadAssetBundle={0}/isAll={1}", name, isAll.ToString()));
                }
            }
        }

        public static void ClearCachedResource()
        {
            // Clearing the cache first stops later lookups from returning assets that Unload(true)
            // is about to destroy.
            mCachedObject.Clear();

            foreach (AssetBundle ab in mDicAssetBundle.Values)
            {
                if (ab != null)
                {
                    ab.Unload(true);
                }
            }
            // Also destroys the combat atlases and fonts and frees role textures, with no names
            // kept.
            UnloadCombatEffectAsset();//卸载战斗资源
        }
        //动画模型
        public static IEnumerator CreateAnimGameObjectAsync(GameObjectHolder holder, string assetBundleName, bool cacheResource)
        {
            // Returns the inner enumerator without starting it, so the caller must run it with
            // StartCoroutine.
            return CreateAnimGameObjectAsync(holder, assetBundleName, cacheResource, null);
        }

        /// <summary>
        /// Unlike CreateUIGameObjectAsync, this goes through the lock and the bundle switch, does
        /// no parenting or transform reset, and sets holder.obj to null on failure.
        /// </summary>
        public static IEnumerator CreateAnimGameObjectAsync(GameObjectHolder holder, string assetBundleName, bool cacheResource, List<string> dependencies)
        {
            if (string.IsNullOrEmpty(assetBundleName))
            {
                Debug.LogError("CreateAnimGameObjectAsync Name is Null");
                yield break;
            }


            ObjectHolder objHolder = new ObjectHolder();

            yield return HRSceneManager.GetInstance().StartCoroutine(
                ResourcesLoadAsync(objHolder, assetBundleName, typeof(GameObject), cacheResource, dependencies));


            if (objHolder.obj != null)
            {
                holder.obj = GameObject.Instantiate(objHolder.obj) as GameObject;
            }
            else
            {
                holder.obj = null;
            }
        }
        #endregion

        #region 战斗前段，动态加载的资源
        #region 武将特写
        public static UIFont GetCombatNumFont(string startKey)
        {
            // The keys are the strings "1" to "4" assigned by DelayLoadCombatNumFont, so other
            // keys return null.
            if (mDicCombatNumFont.ContainsKey(startKey))
            {
                return mDicCombatNumFont[startKey];
            }

            return null;
        }
        private static Dictionary<string, UIFont> mDicCombatNumFont = new Dictionary<string, UIFont>();

        public static IEnumerator DelayLoadCombatNumFont()
        {
            // Runs only while no combat font is loaded, and UnloadCombatEffectAsset clears the map
            // so it can run again.
            if (mDicCombatNumFont.Count > 0)
            {
                yield break;
            }

            // Base name of the files, for example "Public/CombatNum.png", "Public/CombatNum.txt"
            // and "Public/CombatNumFont1.txt".
            string name = "CombatNum";

            float startTime = Time.time;

            #region 图
            ObjectHolder holderTex = new ObjectHolder();
            yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTex, string.Format("Public/{0}.png",name), typeof(Texture)));
            #endregion

            #region 注释文本

            ObjectHolder holderTxt = new ObjectHolder();
            yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTxt, string.Format("Public/{0}.txt", name), typeof(TextAsset)));
            #endregion

            Material mat = null;
            // The shared material is created only when both the texture and the text file load.
            // Otherwise no font is built.
            if (holderTex.obj != null && holderTxt.obj != null)
            {
                //Font
                mat = new Material(Shader.Find("Unlit/Transparent Colored"));
                mat.mainTexture = holderTex.obj as Texture;
            }

            // The texture stays alive through the material because it is unloaded with isAll
            // false.
            holderTex.obj = null;
            UnloadAssetBundle(holderTex.Name, false);
            holderTxt.obj = null;
            UnloadAssetBundle(holderTxt.Name, true);

            //Font
            if (mat != null)
            {
                // Tries four font definitions that all share one material. A missing file is
                // skipped, so that key stays absent.
                for (int i = 1; i <= 4; i++)
                {
                    ObjectHolder holderFontTxt = new ObjectHolder();
                    yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderFontTxt, string.Format("Public/{0}Font{1}.txt", name, i.ToString()), typeof(TextAsset)));

                    if (holderFontTxt.obj != null)
                    {
                        TextAsset data = holderFontTxt.obj as TextAsset;
                        //Font
                        GameObject go = new GameObject(string.Format("{0}Font", name));
                        if (mParentTemp != null)
                        {
                            go.transform.parent = mParentTemp;
                        }
                        UIFont font = go.AddComponent<UIFont>();
                        font.material = mat;

                        // Parses the text bytes into the font's bmFont data, using the object's
                        // hierarchy path as a label, and MarkAsChanged refreshes the font for
                        // widgets that use it.
                        PNGUIJson.Load(font.bmFont, NGUITools.GetHierarchy(font.gameObject), data.bytes);
                        font.MarkAsChanged();

                        if (!mDicCombatNumFont.ContainsKey(i.ToString()))
                        {
                            mDicCombatNumFont.Add(i.ToString(), font);
                        }

                        // The definition text is no longer needed after parsing, so it is fully
                        // unloaded.
                        UnloadAssetBundle(holderFontTxt.Name, true);
                    }
                }
            }

            if (mDebugLogSwitch)
            {
                float deltaTime = Time.time - startTime;
                Debug.Log(string.Format("DelayLoadCombatNumFont Over={0}/DT={1}/", name, deltaTime.ToString())); 
            }
        }
        #endregion

        #region 武将图片--大小相同，命名规则一致
        //动态加载所需图片角色图片
        //Texture/CombatRoleImage/...
        /// <summary>
        /// 战斗中的角色方位
        /// </summary>
        private static Dictionary<string, Texture> mDicCombatRoleImageEffect = new Dictionary<string, Texture>();

        public static Texture GetCombatRoleImageEffect(string name)
        {
            // A name whose load failed still has a null entry, so the result is null in that case
            // too.
            if (mDicCombatRoleImageEffect.ContainsKey(name))
            {
                return mDicCombatRoleImageEffect[name]; 
            }
            return null;
        }

        /// <summary>
        /// Loads one texture per non-empty id from "Texture/CombatEffect/&lt;id&gt;.png". Empty ids
        /// are logged and skipped.
        /// </summary>
        public static IEnumerator DelayCombatRoleImageEffect(List<string> listId)
        {
            if (listId == null || listId.Count < 1)
            {
                yield break;
            }
            for (int i = 0, max = listId.Count; i < max; i++)
            {
                string name = listId[i];
                if (string.IsNullOrEmpty(name))
                {
                    Debug.LogError("DelayCombatRoleImageEffect Name is Null");
                    
                }
                else if (!mDicCombatRoleImageEffect.ContainsKey(name))
                {
                    // A null placeholder goes in before loading, so a repeated id in the list, or
                    // an overlapping call, is skipped. A failed load leaves the null entry, and it
                    // is not retried until UnloadCombatEffectAsset clears the map.
                    mDicCombatRoleImageEffect.Add(name, null);
                    float startTime = Time.time;

                    ObjectHolder holderTex = new ObjectHolder();
                    yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTex, string.Format("Texture/CombatEffect/{0}.png", name), typeof(Texture)));  

                    if (holderTex.obj != null)
                    {
                        // Because of the placeholder the key is already present, so the overwrite
                        // branch is the one that runs.
                        if (!mDicCombatRoleImageEffect.ContainsKey(name))
                        {
                            mDicCombatRoleImageEffect.Add(name, holderTex.obj as Texture); 
                        }
                        else
                        {
                            mDicCombatRoleImageEffect[name] = holderTex.obj as Texture; 
                        }
                    }

                    if (mDebugLogSwitch)
                    {
                        float deltaTime = Time.time - startTime;
                        Debug.Log(string.Format("DelayCombatRoleImageEffect Over={0}/DT={1}/", name, deltaTime.ToString())); 
                    }
           

                    holderTex.obj = null;
                    // With isAll false the texture stays valid for the dictionary while the bundle
                    // record is dropped.
                    UnloadAssetBundle(holderTex.Name, false);
                }
            }
        }
        #endregion

        #region 战斗中的图集
        /// <summary>
        /// 战斗中的图集
        /// </summary>
        private static Dictionary<string, UIAtlas> mDicCombatEffectAsset = new Dictionary<string, UIAtlas>();

        public static UIAtlas GetCombatEffectAtlas(string name)
        {
            if (mDicCombatEffectAsset.ContainsKey(name))
            {
                return mDicCombatEffectAsset[name];  
            }
            return null;
        }

        /// <summary>
        /// Uses the same null-placeholder pattern as DelayCombatRoleImageEffect, but builds an
        /// atlas from each "&lt;id&gt;.png" and "&lt;id&gt;.txt" pair, without border data.
        /// </summary>
        public static IEnumerator DelayLoadCombatEffectAsset(List<string> listId)
        {
            if (listId == null || listId.Count < 1)
            {
                yield break;
            }
            for (int i = 0, max = listId.Count; i < max; i++)
            {
                string name = listId[i];
                if (string.IsNullOrEmpty(name))
                {
                    Debug.LogError("DelayCombatRoleImageEffect Name is Null");

                }
                else if (!mDicCombatEffectAsset.ContainsKey(name))
                {
                    mDicCombatEffectAsset.Add(name, null);
                    float startTime = Time.time;

                    ObjectHolder holderTex = new ObjectHolder();
                    yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTex, string.Format("Texture/CombatEffect/{0}.png", name), typeof(Texture)));
                    ObjectHolder holderTxt = new ObjectHolder();
                    yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTxt, string.Format("Texture/CombatEffect/{0}.txt", name), typeof(TextAsset)));

                    if (holderTex.obj != null && holderTxt.obj != null)
                    {
                        // The object is named by the id, and UnloadCombatEffectAsset matches the
                        // keep list and the dictionary keys against this name.
                        GameObject obj = new GameObject(name);
                        if (mParentTemp != null)
                        {
                            obj.transform.parent = mParentTemp;
                        }

                        UIAtlas atlas = obj.AddComponent<UIAtlas>();

                        Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
                        mat.mainTexture = holderTex.obj as Texture;
                        atlas.spriteMaterial = mat;

                        PNGUIJson.LoadSpriteData(atlas, holderTxt.obj as TextAsset, null);

                        if (!mDicCombatEffectAsset.ContainsKey(name))
                        {
                            mDicCombatEffectAsset.Add(name, atlas);
                        }
                        else
                        {
                            mDicCombatEffectAsset[name] = atlas;
                        }
                    }

                    if (mDebugLogSwitch)
                    {
                        float deltaTime = Time.time - startTime;
                        Debug.Log(string.Format("DelayLoadCombatEffectAsset Over={0}/DT={1}/", name, deltaTime.ToString()));
                    }
 

                    holderTex.obj = null;
                    UnloadAssetBundle(holderTex.Name, false);
                    holderTxt.obj = null;
                    UnloadAssetBundle(holderTxt.Name, true);
                }
            }

            yield break;
        }

        /// <summary>
        /// 加载指定的动态图集
        /// </summary>
        /// <param name="name"></param>
        /// <param name="holder"></param>
        /// <returns></returns>
        public static  IEnumerator DelayLoadAtlas(string name,ObjectHolder holder)
        {
            // The name is a path without extension, for example "UI/Shop" loads "UI/Shop.png" and
            // "UI/Shop.txt". The result is stored in no dictionary, so the caller owns the atlas
            // GameObject.
            if (!string.IsNullOrEmpty(name))
            {
                float startTime = Time.time;

                ObjectHolder holderTex = new ObjectHolder();
                yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTex, string.Format("{0}.png", name), typeof(Texture)));
                ObjectHolder holderTxt = new ObjectHolder();
                yield return HRSceneManager.GetInstance().StartCoroutine(ResourcesLoadAsync(holderTxt, string.Format("{0}.txt", name), typeof(TextAsset)));

                if (holderTex.obj != null && holderTxt.obj != null)
                {
                    GameObject obj = new GameObject(name);
                    if (mParentTemp != null)
                    {
                        obj.transform.parent = mParentTemp;
                    }

                    UIAtlas atlas = obj.AddComponent<UIAtlas>();

                    Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
                    mat.mainTexture = holderTex.obj as Texture;
                    atlas.spriteMaterial = mat;

                    PNGUIJson.LoadSpriteData(atlas, holderTxt.obj as TextAsset, null);

                    // holder.obj is written only on success. If loading fails it keeps whatever
                    // the caller set.
                    holder.obj = atlas;
                }

                if (mDebugLogSwitch)
                {
                    float deltaTime = Time.time - startTime;
                    Debug.Log(string.Format("DelayLoadCombatEffectAsset Over={0}/DT={1}/", name, deltaTime.ToString()));
                }


                holderTex.obj = null;
                // Exposes the texture's path, so a caller can later pass it to UnloadAssetBundle
                // with isAll true to drop the cached texture.
                holder.Name = holderTex.Name;
                UnloadAssetBundle(holderTex.Name, false);
                holderTxt.obj = null;
                UnloadAssetBundle(holderTxt.Name, true);
            }
            else
            {
                holder.obj = null;
                Debug.LogError(string.Format("DelayLoadAtlas Error/Name={0}",name));
            }

            yield break;
        }
        #endregion

        #region 卸载战斗中用到的小图片
        public static void UnloadCombatEffectAsset()
        {
            // Passing null means no atlas is kept.
            UnloadCombatEffectAsset(null);
        }
        public static void UnloadCombatEffectAsset(List<string> expectListName)
        {
            #region 战斗中的图集
            if (mDicCombatEffectAsset != null && mDicCombatEffectAsset.Count > 0)
            {
                List<string> listRemove = new List<string>();
                // Atlases whose object name appears in expectListName survive. Null placeholders
                // are skipped and stay in the map.
                foreach (UIAtlas atlas in mDicCombatEffectAsset.Values)
                {
                    if (atlas != null && atlas.gameObject != null)
                    {
                        if (expectListName != null)
                        {
                            if (expectListName.Contains(atlas.gameObject.name))
                            {
                                continue;
                            }
                        }

                        // Destroy takes effect at the end of the frame, so the name can still be
                        // read on the next line. Removal is collected into a list because changing
                        // the dictionary while enumerating it throws.
                        GameObject.Destroy(atlas.gameObject);
                        listRemove.Add(atlas.gameObject.name);
                    }
                }
                for (int i = 0, max = listRemove.Count; i < max; i++)
                {
                    mDicCombatEffectAsset.Remove(listRemove[i]);
                }
            }
            // Role textures are dropped entirely, with no regard to the keep list, and their
            // memory is left to UnloadUnusedAssets below.
            if (mDicCombatRoleImageEffect != null && mDicCombatRoleImageEffect.Count > 0)
            {
                mDicCombatRoleImageEffect.Clear();
            }

            #endregion

            #region
            // All combat fonts are destroyed, so DelayLoadCombatNumFont will rebuild them next
            // time.
            if (mDicCombatNumFont != null && mDicCombatNumFont.Count > 0)
            {
                foreach (UIFont font in mDicCombatNumFont.Values)
                {
                    if (font != null && font.gameObject != null)
                    {
                        GameObject.Destroy(font.gameObject);
                    }
                }

                mDicCombatNumFont.Clear();
            }
            #endregion

            HRMusicManager.GetInstance().UnloadTempVoiceAsset();
            // Frees assets no longer referenced, including the role textures and destroyed atlas
            // materials, and then forces a garbage collection.
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        #endregion
        #endregion

        #region 类型
        /// <summary>
        /// Coroutines cannot return values, so loaders write the loaded object here, with Name
        /// holding the path used, which can later be passed to UnloadAssetBundle.
        /// </summary>
        public class ObjectHolder
        {
            public UnityEngine.Object obj;
            public string Name;
        }

        /// <summary>
        /// Receives an instantiated GameObject from the create coroutines.
        /// </summary>
        public class GameObjectHolder
        {
            public GameObject obj;
            public string Name;
        }
        #endregion
    }
}
