/*
 * Holds references to a purchase popup's panel, background, images, texts and buttons; Awake
 * exposes the most recently awakened instance through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LimitPopup : MonoBehaviour {
    public static LimitPopup Instance;
    public GameObject PopupWarp, Darkbg;
    public List<Sprite> ImageSprite;
    public Image ImageSlot, ImageBtn;
    public Text GearTxt, ItemPrice;
    public Button PurchaseBtn;
    public GameObject ShowBtn, IapBtn;
    public Text NamePack;

    private int CurrentID;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start () {
		
	}
}
