/*
 * Slides the title banner and begin button horizontally on load with DOTween, to x positions 730
 * and 1500 over one second each.
 */
using UnityEngine; 
using DG.Tweening;
public class Headline : MonoBehaviour
{
    public Transform Banner;
    public Transform BeginButton;
    // Start is called before the first frame update
    void Start()
    {
        Banner.DOMoveX(730f, 1); //X is not X axis, that is all of banner moving horizicontally to destinatePoint
        BeginButton.DOMoveX(1500, 1); // same as up
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
