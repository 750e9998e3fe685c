/*
 * Fades the camera background through the color array in a loop, easing toward the next entry each
 * frame and advancing once it is reached.
 */
using UnityEngine;

public class ColorCycle4BackGround : MonoBehaviour
{
    private Camera cam;
    public Color[] color; //Set how many color you want to change;
    private int currentIndex;
    public float ColorChangingSpeed;

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponent<Camera>();
        currentIndex = 0;
        cam.backgroundColor = color[currentIndex];

        
    }

    // Update is called once per frame
    void Update()
    {
        Color startcolor = cam.backgroundColor;
        Color nextcolor = color[currentIndex];

        if(currentIndex + 1 < color.Length)
        {
            nextcolor = color[currentIndex + 1];
        }
        else
        {
            nextcolor = color[0];
        }
        
        // Each step covers a fraction of the remaining gap: speed 1 at 50 fps moves 2% per frame.
        // Unity's approximate Color equality below lets the index advance once the colors are
        // near-equal.
        Color c = Color.Lerp(startcolor,nextcolor, Time.deltaTime * ColorChangingSpeed);
        cam.backgroundColor = c;

        if (c == nextcolor)
        {
            if(currentIndex +1 < color.Length)
            {
                currentIndex += 1;
            }
            else
            {
                currentIndex = 0;
            }
        }
        
    }
}
