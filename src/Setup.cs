/*
 * Sets up a level scene. Awake adds the race, menu and level managers to this object, records how
 * many sugars the level holds, and builds performance indicators from the entries set in the
 * inspector. Each frame it recomputes the main camera's frustum planes into a static array that
 * other code reads. It also has coroutines that fetch or create a user on a server and walk the
 * JSON reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This class setup all main classes ofdifferent modules , and check for frustrum count;
/// </summary>
public class Setup : MonoBehaviour 
{
    /// <summary>
    /// Read once in ExtraAwake; each entry becomes one installed indicator carrying its comparison
    /// values.
    /// </summary>
    public List<EditorPerformanceIndicator> installedIndicators = new List<EditorPerformanceIndicator>();

    public delegate void BackbuttonPressedDelegate();
    public event BackbuttonPressedDelegate OnBackbuttonPressed;

    public AudioClip notificationClip;

    /// <summary>
    /// Static so any script can read the latest planes; it stays null until the first Update runs.
    /// </summary>
    private static Plane[] planes;
    private Camera m_CashedCamera;

    void Awake()
    {
        // RaceManager is added before the level data is touched and before ExtraAwake adds the
        // other managers.
        RegisterRaceClass();
        
        GameObject sugarParent = GameObject.Find("Sugars parent");
        int sugarCount = 0;
        if (sugarParent != null)
        {
            // Each child of the sugars parent counts as one sugar; if that object is missing, the
            // level total is 0.
            sugarCount = sugarParent.transform.childCount;
        }
        LevelManager.Instance.CurrentLevel.totalLevelSugars = sugarCount;

        ExtraAwake();
        // Cached because Update uses it every frame.
        m_CashedCamera = Camera.main;
    }

    //property
    public static Plane[] GetCameraPlanes 
    {
        get {return planes;}    
    }

    private void RegisterRaceClass()
    {
        gameObject.AddComponent<RaceManager>();
    }

    private void ExtraAwake()
    {
	Application.targetFrameRate = 60;
        //MenusManager ref
        MenusManager manager = gameObject.AddComponent<MenusManager>();
        gameObject.AddComponent<LevelManager>();
        // Menus are linked to the level manager first, because setting the clip and hiding the
        // menu both go through LevelManager.Instance.Menus.
        LevelManager.Instance.Menus = manager;
        if (notificationClip != null)
            LevelManager.Instance.Menus.SetNotificationClip(notificationClip);
        LevelManager.Instance.Menus.HideMenu();

        //Installing performance indicators
        EditorPerformanceIndicator editor = null;
        IGamePerformanceIndicator indicator = null;
        for (int i = 0; i < installedIndicators.Count; i++)
        {            
            editor = installedIndicators[i];
            if (editor.type == EditorPerformanceIndicator.IndicatorType.WallsPI)
                indicator = new WallsPerformanceIndicator();
            else if (editor.type == EditorPerformanceIndicator.IndicatorType.TimePI)
                indicator = new TimePerformanceIndicator();
            List<ComparisonValue> comVals = editor.compareValues;
            ComparisonValue comVal = null;
            for (int j = 0; j < comVals.Count; j++)
            {
                comVal = comVals[j];
                // Each comparison value's key, value and score contribution are copied into the
                // runtime indicator in list order.
                indicator.AddNewComparisonValue(comVal.key,comVal.value,comVal.scoreContribution);
            }
            LevelManager.Instance.CurrentLevel.getLevelPerformanceIndicator().InstallIndicator(indicator);
        }
    }

    public static float calculateFrustumWidth(float distance, Camera camera) 
    {
        float frustumHeight;
        // fieldOfView is the vertical angle, so this is the frustum height at that distance. For
        // example, 60° at 10 units gives 2·10·tan 30° ≈ 11.55.
        frustumHeight = 2.0f * distance * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        // Multiplying by aspect turns height into width, so 11.55 × 16/9 ≈ 20.53.
        return frustumHeight * camera.aspect;
    }

	void Update () 
    {
        // Recomputed every frame so the static planes follow the camera as it moves.
        planes = GeometryUtility.CalculateFrustumPlanes(m_CashedCamera);
	}

    private IEnumerator DownloadUser()
    {
        // A GET request; yielding the WWW suspends the coroutine until the response arrives.
        WWW w = new WWW("http://localhost:8080/SpermaniaServer/user/show/1");
        yield return w;

        print("Waiting for sphere definitions\n");
        yield return new WaitForSeconds(1);
        print("Received sphere definitions\n");
        // After a further one-second wait, the reply body is parsed and walked by accessData.
        ExtractUserInformation(w.text);
    }
    private IEnumerator CreateUser()
    {
        // Builds a JSON object with three string fields and posts it as UTF-8 bytes with a JSON
        // content type.
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        j.AddField("name", "Jane Doe");
        j.AddField("fbId", "Facebook 2020");
        j.AddField("email", "jane.doe@mail.example");        
        string encodedString = j.ToString();

        Hashtable postHeader = new Hashtable();
        postHeader.Add("Content-Type", "application/json");
        System.Text.Encoding enc = System.Text.Encoding.UTF8;
        WWW postingUrl = new WWW("http://localhost:8080/SpermaniaServer/users", enc.GetBytes(encodedString), postHeader);
        yield return postingUrl;
        print("Waiting for sphere definitions\n");
        yield return new WaitForSeconds(1);
        print("Received sphere definitions\n");
        print(postingUrl.text);
    }

    private void ExtractUserInformation(string json)
    {
        JSONObject jsonObject = new JSONObject(json);
        accessData(jsonObject);
    }

    private void prepareSaveData()
    {
        // Starts the create-user request as a coroutine, so this method returns before the post
        // finishes.
        StartCoroutine(CreateUser());

    }

    /// <summary>
    /// Walks a JSON tree recursively. Leaves return their value boxed as a string, float or bool,
    /// while objects, arrays and nulls return null after their children are visited.
    /// </summary>
    private object accessData(JSONObject obj)
    {
        float id = -1;
        string name = string.Empty;
        string email = string.Empty;
        switch (obj.type)
        {
            case JSONObject.Type.OBJECT:
                for (int i = 0; i < obj.list.Count; i++)
                {
                    // Keys and values are paired by index, so keys[i] names list[i].
                    string k = obj.keys[i];
                    JSONObject j = obj.list[i];
                    Debug.Log(k);
                    switch(k)
                    {
                        case "id":
                            // The id must be a JSON number, because the boxed result is unboxed as
                            // float and a string or null there throws.
                            id = (float)accessData(j);
                            break;
                        case "email":
                            // Email and name are cast to string, so a string or null value works
                            // but a number or bool throws.
                            email = (string)accessData(j);
                            break;
                        case "name":
                            name = (string)accessData(j);
                            break;
                        default :
                            // Keys not listed above are still visited, so their nested values get
                            // logged.
                            accessData(j);
                            break;
                    }

                }
                break;
            case JSONObject.Type.ARRAY:
                foreach (JSONObject j in obj.list)
                {
                    accessData(j);
                }
                break;
            case JSONObject.Type.STRING:
                Debug.Log(obj.str); 
                return obj.str;
            case JSONObject.Type.NUMBER:
                Debug.Log(obj.n);
                return (obj.n);
            case JSONObject.Type.BOOL:
                Debug.Log(obj.b);
                return (obj.b);
            case JSONObject.Type.NULL:
                Debug.Log("NULL");
                break;
            
        }
        return null;
    }
    /// <summary>
    /// Reads id, email and name into locals, either from a string item picked by the given key or
    /// from the str of an object's direct children. Nested objects are not descended into.
    /// </summary>
    private void ExtractDataFromJSON(string key, JSONObject item)
    {
        string id = string.Empty, name = string.Empty, email = string.Empty;

        if (item.type == JSONObject.Type.STRING)
        {
            switch (key)
            {
                case "id" :
                    id = item.str;
                    break;
                case "email":
                    email = item.str;
                    break;
                case "name":
                    name = item.str;
                    break;
            }
        }
        if (item.type == JSONObject.Type.OBJECT)
        {
            for (int i = 0; i < item.list.Count; i++)
            {
                JSONObject j = item.list[i];
                string k = item.keys[i];
                switch(k)
                {
                    case "id":
                        id = j.str;
                        break;
                    case "email":
                        email = j.str;
                        break;
                    case "name":
                        name = j.str;
                        break;
                }
            }
        }
    }
}
