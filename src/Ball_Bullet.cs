/*
 * Shrinks its object's scale each frame for 1.5 seconds after Start, then grows it at twice that
 * rate until the object is destroyed two seconds after Start.
 */
using UnityEngine;

public class Ball_Bullet : MonoBehaviour 
{
    private float timeS;
    public float scaleStep = 0.01f;
    
    // Use this for initialization
    
    void Start () 
    {
        timeS = Time.time + 1.5f;
        
        Destroy(gameObject, 2f);
    }
    
    // Update is called once per frame
    
    void Update () 
    {
        float step = scaleStep * Time.deltaTime ;
        
        if (Time.time > timeS)
        {
            // Doubled rate: with scaleStep 0.01, the scale grows by 0.02 per second on each axis.
            step = 2 * scaleStep * Time.deltaTime;
            transform.localScale += new Vector3(step, step, step);
        }
        else
        {
            step = scaleStep * Time.deltaTime;
            transform.localScale -= new Vector3(step, step, step);
        }
    }
}
