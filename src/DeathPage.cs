/*
 * Animates the death screen on load with DOTween: the message shakes for three seconds while the
 * retry and quit buttons slide to x positions 500 and 600 over two seconds.
 */
using UnityEngine;
using DG.Tweening;
public class DeathPage : MonoBehaviour
{
    public Transform DeathTeller;
    public Transform AgainButton;
    public Transform QuitButton;
    // Start is called before the first frame update
    void Start()
    {
        
        DeathTeller.DOShakePosition(3, 100, 10, 90, false, true); //Attribute Transform can used for doTween
        AgainButton.DOMoveX(500, 2); //same as up
        QuitButton.DOMoveX(600, 2); //same as up

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
