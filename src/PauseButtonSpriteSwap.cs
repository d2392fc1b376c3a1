/*
 * Each call flips the sprite between the play and pause images. Any sprite other than the play
 * image switches to the play image.
 */
using UnityEngine;

public class PauseButtonSpriteSwap : MonoBehaviour
{
    public Sprite sPlayButton;
    public Sprite sPauseButton;

    private SpriteRenderer SRend;

    void Start()
    {
        SRend = GetComponent<SpriteRenderer>();
    }

    public void OnPauseSpriteSwap()
    {
        if (SRend.sprite == sPlayButton)
        {
            SRend.sprite = sPauseButton;
        }
        else
        {
            SRend.sprite = sPlayButton;
        }
    }
}
