/*
 * Scrolls a belt texture on the vehicle's material while the rigidbody moves at least one unit per
 * second along x or z. The scroll direction and material slot depend on the saved level number,
 * which is read once at start and defaults to 1.
 */
using UnityEngine;

public class UpdateCarBelt : MonoBehaviour {
	private float scrollSpeed = 2f;
	private float val;
	public Renderer car1Renderer;
	Rigidbody rigid;
    float axisVal;
    float axisValx;

    int levelNo;

	// Use this for initialization
	void Start ()
    {
		rigid = GetComponent<Rigidbody> ();
        levelNo = PlayerPrefs.GetInt("levelNumber", 1);
    }
	
	void LateUpdate ()
    {
        
        axisVal = rigid.velocity.z;
        axisValx = rigid.velocity.x;

        // This passes when the z or x speed is at least 1 in either direction. A velocity of (0.5,
        // 0, -1.2) passes through the z term.
        if (axisVal>0f && axisVal>=1f||axisVal<0f && axisVal <=-1f || axisValx > 0f && axisValx >=1f || axisValx<0f && axisValx <=-1f)
        {
            if (levelNo==5) //for level
            {
                // Direction follows the sign of z velocity only; level 5 uses the opposite sign to
                // every other level.
                if (axisVal > 0f)
                {
                    val = 1f;
                }
                else
                {
                    val = -1f;
                }
            }
            else
            {
                if (axisVal > 0f)
                {
                    val = -1f;
                }
                else
                {
                    val = 1f;
                }
            }
            
            
            // The offset grows with Time.time rather than distance, so the scroll speed is fixed
            // and only its direction follows movement.
            float offset = Time.time *scrollSpeed*val;
            // Levels 3 and 5 scroll the second material slot; others scroll the first.
            if (levelNo == 3 || levelNo==5)
                car1Renderer.sharedMaterials[1].mainTextureOffset = new Vector2(0, offset);
            else
                car1Renderer.sharedMaterial.mainTextureOffset = new Vector2(0, offset);


        }
       
    }
}
