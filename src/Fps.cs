/*
 * Shows a smoothed frame rate in a Text every updateInterval seconds, and offers ReLoadPlay to
 * restart the active scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FPS : MonoBehaviour
{
    float deltaTime = 0.0f;
    public Text SHOW;



    public float updateInterval = 0.5F;

    private float timeleft;


    void Start()
    {
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Smooths the frame time with a 10% low-pass filter every frame; the rate is shown every
        // updateInterval seconds.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        if (timeleft <= 0)
        {

            // A smoothed frame time of 0.02 s gives 50, which Round leaves at 50.
            float fps = 1.0f / deltaTime;
            fps = Mathf.Round(fps);

            SHOW.text = "FPS : " + fps.ToString();
            timeleft = updateInterval;
        }
    }


    public void ReLoadPlay()
    {
        int currenLevel = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(currenLevel);
        // Time scale goes back to 1 so the reloaded scene does not run paused or slowed.
        Time.timeScale = 1;
    }

  
}
