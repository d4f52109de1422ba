/*
 * Forwards calls to the canvas managers and Player: OpendLevel goes to the start canvas in the
 * "Menu" scene and to ManagerCanvas elsewhere.
 */
using UnityEngine;

public class FadeOpendLevel : MonoBehaviour {
    public ManagerCanvasStart managerCanvasStart; 
    public ManagerCanvas managerCanvas; 

    public void OpendLevel()
    {
        if (gameObject.scene.name != "Menu")
        {
            managerCanvas.FadeOpendLevel();
            
        }
        else
        {
            managerCanvasStart.FadeOpenLevel();
        }
       
    }

    public void SetClock()
    {

        managerCanvas.SetClock();

    }

    public void SetBegineGame()
    {
        Player.Instance.isBegineGame = true;
    }

    public void SetFightGame()
    {
        managerCanvas.SetFight();
    }
}
