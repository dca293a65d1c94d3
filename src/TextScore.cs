/*
 * Fades a TextMesh out after SetCheckTrue, losing 0.1 alpha per frame, or about ten frames.
 * OnEnable makes it opaque again for reuse, and Remove recycles the parent.
 */
using UnityEngine;

public class TextScore : MonoBehaviour {

    TextMesh _text;
    bool _check;
    Color _color = Color.white;
	// Use this for initialization
	void Start () {
        _text = GetComponent<TextMesh>();
	}

    void OnEnable()
    {
        _color.a = 1f;
        GetComponent<TextMesh>().color = _color;
        _check = false;
    }
	// Update is called once per frame
	void Update () {
	    if (_check)
	    {
	        _color.a -= 0.1f;
            _text.color = _color;
	    }
	}


    public void SetCheckTrue()
    {
        _check = true;
    }

    public void Remove()
    {
        gameObject.transform.parent.Recycle();
    }
}
