// Stand-in for the NGUI toolkit's widgets: UIWidget (alpha, color), UILabel, UITexture and UIInput.
// Nothing is drawn; the start prints what they hold.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1;
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}
