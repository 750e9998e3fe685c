/*
 * Opens and closes the dialogue box through the animator's DBIsOpen flag. StartDialogue queues
 * every sentence, and each DisplayNextSentence call types the next one. An empty queue closes the
 * box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public Animator animator;
    public Text nameText;
    public Text dialogueText;
    public Queue<string> sentences;



    // Start is called before the first frame update
    void Start()
    {
        sentences = new Queue<string>();
    }

    public void StartDialogue(DIalogue dialogue)
    {
        animator.SetBool("DBIsOpen", true);
        nameText.text = dialogue.name;
        sentences.Clear();
        foreach(string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }
        DisplayNextSentence();
    }
    public void DisplayNextSentence()
    {
        if(sentences.Count == 0)
        {
            EndDialogue();
            return;
        }
        string sentence = sentences.Dequeue();
        // Stopping the running typing first means advancing mid-sentence replaces the partial text
        // instead of mixing two sentences.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
        
    }

    IEnumerator TypeSentence (string sentence)
    {
        dialogueText.text = "";
        foreach(char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            // Types one character per frame, so typing speed depends on frame rate.
            yield return null;
        }
    }

    void EndDialogue()
    {
        animator.SetBool("DBIsOpen", false);
        Debug.Log("the End");
    }
}
