/*
 * Image that takes the Localizator sprite for spriteKey at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedImage : Image
{
    [SerializeField]
    private string spriteKey;

    void Start()
    {
        this.sprite = Localizator.GetSpriteValue(spriteKey);
    }

}
