/*
 * Shows progress as a row of lamps: each child holds a SelectImage, and setting Progress keeps the
 * first Progress children lit while letting the rest fade.
 */
using UnityEngine;

public class PanelLamps : MonoBehaviour
{
    [SerializeField]
    private int _progress = 0;

    public int Progress
    {
        get { return _progress; }

        set
        {
            _progress = value;
            var childCountMax = transform.childCount;

            // For example, Progress 3 with five children enables children 0 to 2 and holds them
            // lit, while 3 and 4 may fade and disable themselves; every child needs a SelectImage.
            for (var i = 0; i < childCountMax; i++)
            {
                var selectImage = transform.GetChild(i).GetComponent<SelectImage>();
                if (i < _progress)
                {
                    selectImage.enabled = true;
                    selectImage.AccessTimeHide = true;
                }
                else
                {
                    selectImage.AccessTimeHide = false;
                }
            }
        }
    }
}
