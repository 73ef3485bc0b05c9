/*
 * Shows a promo picture that opens a store page when pressed, with its settings fetched from a
 * server. Start puts the bundled DefaultPromoPic on the RawImage and starts GetDistantConfig. That
 * coroutine requests ServerPath with GameID appended and splits the reply on "###". On success it
 * fills the link, picture, ad network and mode fields and starts loadDistantPromoPic to replace
 * the picture. On a request error it copies the default fields instead. OnPointerDown opens
 * whatever AutoPromoMarketUrl holds when it is pressed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Promo : MonoBehaviour, IPointerDownHandler
{

public GameObject  AutoPromoPrefab;
public string AutoPromoPicture  ;
public string  ModeAgressif ;

private string ServerPath = "http://promo.example/adz/_call.php?game=";
public int GameID = 65;
public string AutoPromoMarketUrl = "https://play.google.com/store/apps/details?id=com.samplestudio.actionmovie";
public string CurrentAdNetwork = "ad";
public string defaultAdNetwork;
public string defaultMarketUrl;
private Texture defaultTexture;
public bool hasNetwork = true;
/// <summary>
/// Picture request kept from loadDistantPromoPic; its texture is read after the request finishes.
/// </summary>
WWW loadedtexture;
MeshRenderer BtMoreMeshRender;
bool hasClicked = false;
   public float Delay;
void Start ()
    {
        // The bundled picture is set in this same frame, because the coroutine first yields on the
        // web request.
        StartCoroutine ("GetDistantConfig");
        gameObject.GetComponent<RawImage> ().texture = Resources.Load ("DefaultPromoPic") as Texture;
    }
    
    IEnumerator GetDistantConfig ()
    {
        WWW www = new WWW (ServerPath + GameID);
        yield return www;    
        if (www.error == null)
        {   
            string ts = www.text;
        
            string[] delimiters = { "###" };
        
            ArrayList arr = new ArrayList (ts.Split (delimiters, StringSplitOptions.None));
            
            string marketUrl = arr [1] as string;
            // Only an absolute http or https address replaces the link; otherwise the Inspector
            // value stays.
            if (IsWebUrl (marketUrl))
            {
                AutoPromoMarketUrl = marketUrl;
            }
            AutoPromoPicture = arr [2] as string;
            CurrentAdNetwork = arr [3] as string;
            ModeAgressif = arr [4] as string;
            
       // The picture is only fetched after a successful config reply.
       StartCoroutine (loadDistantPromoPic ());
        } else
        {
            Debug.Log ("WWW Error: " + www.error);
            hasNetwork = false;
            AutoPromoMarketUrl = defaultMarketUrl;
            CurrentAdNetwork = defaultAdNetwork;
            // Mode is set to "0" whenever the config request fails.
            ModeAgressif = "0";
        }
    }

    IEnumerator loadDistantPromoPic ()
    {
        loadedtexture = new WWW ("http://" +AutoPromoPicture );
        Debug.Log("Loading assigné"+AutoPromoPicture);
        yield return loadedtexture;
        Debug.Log("texture Chargée")   ;
        // This coroutine is only started after hasNetwork stayed true, so the else branch runs
        // only if that flag was cleared elsewhere.
        if (hasNetwork)
        { 
            gameObject.GetComponent<RawImage> ().texture = loadedtexture.texture;
            Debug.Log ("Network Loading External promo pic");
        } else
        {
            gameObject.GetComponent<RawImage> ().texture = Resources.Load ("DefaultPromoPic") as Texture;
            Debug.Log ("No Network assignin default promo pic");
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
         Application.OpenURL (AutoPromoMarketUrl);
    }

    /// <summary>
    /// Accepts only absolute URIs with an http or https scheme; anything TryCreate cannot parse
    /// gives false.
    /// </summary>
    private static bool IsWebUrl (string url)
    {
        Uri uri;
        return Uri.TryCreate (url, UriKind.Absolute, out uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

        private void Update()
    {
       
    }

}
