/*
 * Fetches a list of promoted apps from a web service and builds one button per app inside a
 * container. A coroutine starts on Start and again on each enable. It waits a second, posts the
 * app id and platform, parses the JSON reply and queues one icon download per app. Each finished
 * download builds a sprite and adds a button unless one with the same name already exists.
 */
using System.Collections;
using System.Collections.Generic;
using DorviBex.Unility;
using DorviBex.Unility.MiniJSON;
using UnityEngine;

public class CrossPromoSystem : MonoBehaviour
{
    public CrossPromoItemButton crossPromoItemButtonPrefab;
    public RectTransform itemsContainer;
    public Transform LineMoreApps;

    /// <summary>
    /// Buttons created so far, checked by name so that repeated fetches do not add the same app
    /// twice.
    /// </summary>
    List<CrossPromoItemButton> listCrossPromoButtons;

    void Awake ()
    {
        listCrossPromoButtons = new List<CrossPromoItemButton> ();
        LineMoreApps.gameObject.SetActive (false);
        // Deactivating here keeps the panel hidden when cross-promo is turned off.
        if (!CrossPromo.GetUseCrossPromoStatic ()) {
            gameObject.SetActive (false);
        }
    }

    void Start ()
    {
        StartCoroutine (getCrossApps ());
    }

    void OnEnable ()
    {
        StartCoroutine (getCrossApps ());
    }

    IEnumerator getCrossApps()
    {
        yield return new WaitForSeconds(1f);
        // More than one child means buttons are already there, so no request is made. The check
        // runs again after the request because another run of this coroutine may have filled the
        // container in the meantime.
        if (itemsContainer.childCount > 1) {
            yield break;
        }

        WWWForm form = new WWWForm();
        form.AddField("id", CrossPromo.GetAppIdStatic());
        form.AddField("platform", CrossPromo.GetCurrentPlatform());

        WWW www = new WWW("https://promo-service.example/appusers/?method=cross.getApps", form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Error: " + www.error);
        }
        else {
            Debug.Log(www.text);
        }

        if (itemsContainer.childCount > 1) {
            yield break;
        }

        var dict = Json.Deserialize(www.text) as Dictionary<string, object>;
        if (dict == null) {
            yield break;
        }
        // Expected reply shape: an object whose data member holds an apps array of app objects.
        var resp= (Dictionary<string, object>) dict["data"];
        List<object> items = (List<object>) resp["apps"];

        if (items.Count == 0) {
            gameObject.SetActive (false);
        }

        foreach (object app in items) {

            // The icon url is downloaded, and the whole app dictionary travels in CustomData so
            // the callback can read the app's other fields.
            string url = (string)(((Dictionary<string, object>)app) ["icon"]);
            System.Action<DownloadRequest> onFinished = (DownloadRequest downloadRequest) => {
                Texture2D tex = new Texture2D (10, 10);
                tex.LoadImage (downloadRequest.DownloadResult.bytes);
                Debug.Log(tex.width+"x"+tex.height);
                Sprite mySprite = Sprite.Create(tex,new Rect(0, 0, tex.width, tex.height),new Vector2(.5f,.5f));
                string deeplink = (string)((Dictionary<string,object>)downloadRequest.CustomData[0])["url"];
                string appName = (string)((Dictionary<string,object>)downloadRequest.CustomData[0])["name"];
                string company_id = (string)((Dictionary<string,object>)downloadRequest.CustomData[0])["company_id"];
                string promo_app_id = (string)((Dictionary<string,object>)downloadRequest.CustomData[0])["promo_app_id"];
                double scaleNew = 1;

                // A missing scale, or one that is not a double, throws here and falls back to 1.
                try{
                    scaleNew = (double)((Dictionary<string,object>)downloadRequest.CustomData[0])["scale"];
                }
                catch (System.Exception){
                    scaleNew = 1;
                }

                LineMoreApps.gameObject.SetActive(true);

                // Names are compared case-insensitively. For a duplicate, the sprite and texture
                // just made are destroyed so they are not left behind.
                if (listCrossPromoButtons.FindIndex(but=>string.Equals(but.appName.text,appName,System.StringComparison.CurrentCultureIgnoreCase)) != -1){
                    Destroy(mySprite);
                    Destroy(tex);
                    return;
                }

                CrossPromoItemButton crosPromoItem = Instantiate(crossPromoItemButtonPrefab);
                crosPromoItem.transform.SetParent(itemsContainer);
                // Scale is reset to one after reparenting because SetParent keeps world scale by
                // default.
                crosPromoItem.transform.localScale = Vector3.one;
                crosPromoItem.UpData(mySprite,deeplink,appName,company_id,promo_app_id);

                listCrossPromoButtons.Add(crosPromoItem);
            };

            DownloadRequest req = new DownloadRequest{url=url, onFinished=onFinished, CustomData = new object[]{app}};
            Downloader.Instance.Download(req);
        }
    }
}
