using UnityEngine;

/// <summary>
/// Shows the loading panel for 2 seconds, then swaps to the main panel.
/// </summary>
public class panalHandrelMain : MonoBehaviour
{

    public GameObject pnl_main, pnl_loading;
    // Use this for initialization
    void Start()
    {

        Invoke("openMainPnl", 2);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void openMainPnl()
    {
        pnl_main.SetActive(true);
        pnl_loading.SetActive(false);
    }
}
