using UnityEngine;

public class LaserEndGame : MonoBehaviour {
    LineRenderer lr;
    float disLaser;
    Vector3 dirfoward;
    public float xMin, xMax, yMin, yMax;
    RaycastHit2D[] hit;
    bool isLasers;
    public int indexLazes = 0;
    bool ischeck;
    public Transform endLazes;
    public Transform pointLasers;
    // Use this for initialization
    void Start () {

        lr = GetComponent<LineRenderer>();
    }
	
	void FixedUpdate () {
        // Collects every collider along the beam up to endLazes; only the first one tagged
        // "colider" ends the beam.
        hit = Physics2D.LinecastAll(transform.position,endLazes.position);
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].collider.tag == "colider")
            {
                indexLazes = i;
                if (ischeck == false)
                {
                    ischeck = true;
                   
                }
               
                break;
            } 
        }
        // ischeck is cleared when no hit of this frame is tagged "colider"; indexLazes is then
        // left from an earlier frame and may be out of range for the new array.
        if (indexLazes >= hit.Length || hit[indexLazes].collider.tag != "colider")
        {
            if (ischeck == true)
            {
                ischeck = false;
            }
        }
        if (ischeck)
        {
            disLaser = Vector3.Distance(pointLasers.position, transform.position);
            isLasers = true;
            // The beam length is the larger of the pointLasers distance and the obstacle distance,
            // e.g. 3 and 5 give 5.
            if (disLaser > hit[indexLazes].distance)
            {
                lr.SetPosition(1, new Vector3(disLaser, 0, 0));
            }else
            {
                lr.SetPosition(1, new Vector3(hit[indexLazes].distance, 0, 0));
            }

        }
        else
        {
            isLasers = false;
            // With no obstacle the beam is drawn 20 units long along local x.
            lr.SetPosition(1, new Vector3(20, 0, 0));
        }
        
        
        
    }
}
