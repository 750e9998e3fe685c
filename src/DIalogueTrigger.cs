/*
 * Holds a speaker name and sentences set in the Inspector; TriggerDialogue hands them to the
 * scene's DialogueManager.
 */
using UnityEngine;

[System.Serializable]
public class DIalogue
{
    public string name;

    [TextArea(3, 10)]
    public string[] sentences;
}

public class DIalogueTrigger : MonoBehaviour
{
    public DIalogue dialogue;
    public void TriggerDialogue()
    {
        FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
    }

}
