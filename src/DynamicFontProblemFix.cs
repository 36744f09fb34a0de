/*
 * The first instance survives scene loads and asks the font to render every character of the text
 * asset; later copies destroy themselves.
 */
using UnityEngine;

class DynamicFontProblemFix : MonoBehaviour {
    public static DynamicFontProblemFix instance;
    
    public Font font;
    public TextAsset text;
    
    void Awake ()
    {
        if(instance!=null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
	    font.RequestCharactersInTexture(text.ToString());
        
    }
}
