/*
 * Swaps UI images and sprite renderers to alternative sprites when the language string is exactly
 * "Chinese (Traditional)". Any other language leaves the assigned sprites unchanged.
 */
using Etc.Classes.Lang;
using UnityEngine;
using UnityEngine.UI;

public class ImageLacation : MonoBehaviour {
    [SerializeField]
    private Sprite[] fanlist;
    [SerializeField]
    private Sprite[] fanImagelist;
    [SerializeField]
    private Image[] imageList;
    [SerializeField]
    private SpriteRenderer[] spriteList;

    public void InitLanguage(string _language) {
        
        if(_language == "Chinese (Traditional)") {
            for(int i = 0; i < imageList.Length; i++) {
                // fanlist is read at the same index, so it must hold at least as many sprites as
                // imageList.
                imageList[i].sprite = fanlist[i];
            }
        }
    }

    public void InitMainPlayLanguage(string _language) {
       
        if(_language == "Chinese (Traditional)") {
            for(int i = 0; i < spriteList.Length; i++) {
                spriteList[i].sprite = fanlist[i];
            }
            // The loop length comes from fanImagelist, so imageList must be at least that long.
            for(int i = 0; i < fanImagelist.Length; i++) {
                imageList[i].sprite = fanImagelist[i];
            }
        }
    }
}
