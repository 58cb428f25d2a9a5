/*
 * On Start, collects the SpriteRenderer of every direct child and sets each sortingOrder from its
 * world z, so sprites with larger z draw behind those with smaller z. Every child needs a
 * SpriteRenderer; one without adds null, and the second loop then throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReOrder : MonoBehaviour {
    GameObject child;
    public List<SpriteRenderer> ListSprite = new List<SpriteRenderer>();

	// Use this for initialization
	void Start () {
        SetChildOrder();

    }

    void SetChildOrder()
    {

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            child = transform.GetChild(i).gameObject;
            ListSprite.Add(child.gameObject.GetComponent<SpriteRenderer>());
            
        }


        if (ListSprite.Count < 0)
            return;

        for (int i = 0; i < ListSprite.Count; i++)
        {
            Transform takeZFrom = ListSprite[i].transform;
            float calculateOrder = takeZFrom.position.z;
            calculateOrder *= 10;
            // z = 2.34 gives 23.4, rounded to 23, plus 100 is 123, stored as -123; z = -1 gives
            // -90.
            int orderInLayer = Mathf.RoundToInt(calculateOrder) + 100;
            ListSprite[i].sortingOrder = -orderInLayer;
        }

    }
}
