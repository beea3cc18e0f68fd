/*
 * Picks up a URL handed to the app through PlayerPrefs under the key schemeName, parses it, and
 * passes it once by SendMessage to a GameObject found by name. LoadPlayerPrefs reads and parses
 * the URL when the component starts, is enabled, loses focus or resumes. SendRecieve delivers it
 * only when a URL is waiting and delivery is not paused, then deletes the key. Receivers read the
 * parsed parts through Host, Fragment, Query and Url.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UrlSchemeManager : MonoBehaviour
{
    const string schemeName = "dragonfang";

    static UrlSchemeManager instance = null;
    public static UrlSchemeManager Instance
    {
        get
        {
            return instance;
        }
    }
    
    bool isPauseFlag = false;
    /// <summary>
    /// Set when a URL has been read and not yet delivered.
    /// </summary>
    bool recieveFlag = false;

    string recieverName = string.Empty;
    string recieverFunction = string.Empty;

    string schemeData = string.Empty;
    Dictionary<string, string> query = new Dictionary<string, string>();

    /////////////////////////////////////////////////////
    // public method
    /////////////////////////////////////////////////////
    public void SetReciever(string objectName, string funcName)
    {
        this.recieverName = objectName;
        this.recieverFunction = funcName;
        this.SendRecieve();
    }

    public void PauseReciever(bool pauseFlag)
    {
        this.isPauseFlag = pauseFlag;
        if (!this.isPauseFlag)
        {
            this.SendRecieve();
        }
    }

    public string Query(string queryKey)
    {
        if(this.query.ContainsKey(queryKey))
        {
            return this.query[queryKey];
        }

        return string.Empty;
    }

    public string Host { get; private set; }

    public string Fragment { get; private set; }

    public string Url
    {
        get
        {
            return this.schemeData;
        }
    }

    /////////////////////////////////////////////////////
    // Life cycle
    /////////////////////////////////////////////////////
    void Awake()
    {
        // Only the first instance is kept; any later one destroys its own GameObject.
        if ( UrlSchemeManager.instance != null )
        {
            GameObject.Destroy( this.gameObject );
            return;
        }

        UrlSchemeManager.instance = this;
    }

    void Start()
    {
        this.LoadPlayerPrefs();
    }

    void OnEnable()
    {
        this.LoadPlayerPrefs();
    }

    // フォーカスが変わったとき
    void OnApplicationFocus( bool focusStatus )
    {
        if ( !focusStatus )
        {
            // 外部から戻ってきたとき
            this.LoadPlayerPrefs();
        }
    }

    // ポーズされたとき
    void OnApplicationPause( bool pauseStatus )
    {
        if ( !pauseStatus )
        {
            // 外部から戻ってきたとき
            this.LoadPlayerPrefs();
        }
    }

    public void LoadPlayerPrefs()
    {
        if ( PlayerPrefs.HasKey( schemeName ) )
        {
            this.schemeData = PlayerPrefs.GetString( schemeName );
            Configure.Condition( "Dev", () =>
                {
                    Debug.Log( "urlScheme = " + this.schemeData );
                });
            this.recieveFlag = true;
            this.Host = string.Empty;
            this.Fragment = string.Empty;
            // Host and Fragment are cleared first, so a URL that System.Uri rejects leaves them
            // empty, while query keeps its earlier contents.
            try
            {
                var uri = new System.Uri( this.schemeData );
                this.Host = uri.Host;
                this.Fragment = uri.Fragment;
                this.query = DfangUtil.ParseQueryString( uri.Query );
                // If parsing throws, the catch skips delivery here, but recieveFlag stays set, so
                // a later SetReciever or unpause still delivers the raw Url.
                this.SendRecieve();
            }
            catch
            {
            }
        }
    }

    /////////////////////////////////////////////////////
    // private method
    /////////////////////////////////////////////////////

    private void SendRecieve()
    {
        if ( !this.recieveFlag || this.isPauseFlag )
        {
            return;
        }

        GameObject obj = GameObject.Find( this.recieverName );
        if ( obj == null )
        {
            // When no object has that name, the flag and the stored key both stay, so a later call
            // tries again.
            return;
        }

        // Clearing the flag before SendMessage means a receiver that calls SetReciever from inside
        // the message does not get the URL a second time.
        this.recieveFlag = false;
        obj.SendMessage( this.recieverFunction );

        // Deleting the key stops the next LoadPlayerPrefs from delivering the same URL again.
        PlayerPrefs.DeleteKey( schemeName );
    }
}
