/*
 * Builds a vertical legend list from minimap icon transforms, with one row per distinct sprite.
 * MapIntializator calls OnMapMarksInitComplite through SendMessage. That method destroys the
 * previous rows, resets the vertical offset and adds a row for each mark. Each row copies the
 * mark's sprite and color and looks up localized text from the Inspector table that maps sprites
 * to keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LegendsInitializator : MonoBehaviour
{
    [SerializeField]
    private Transform _ligendPrefub;

    [SerializeField]
    private List<LegendByIcon> _legendsByIcons = new List<LegendByIcon>();

    private List<Transform> _legendsTransform = new List<Transform>();

    private float _step = 160f;
    private float _offsetY = 80f;

    public void OnMapMarksInitComplite(Transform[] marks)
    {
        // Reset here so that each rebuild places its first row 80 units down again.
        _offsetY = 80f;

        foreach (Transform t in _legendsTransform)
        {
            Destroy(t.gameObject);
        }

        _legendsTransform.Clear();

        foreach (Transform t in marks)
        {
            AddLegend(t);
        }
    }

    private void AddLegend(Transform tMark)
    {
        Sprite icon = tMark.GetComponent<Image>().sprite;
        Color color = tMark.GetComponent<Image>().color;
        string legend = string.Empty;

        foreach (Transform t in _legendsTransform)
        {
            // Compares against the second Image in each existing row, the same one filled below. A
            // sprite that is already listed skips this mark, so the color of the first mark with
            // that sprite is kept.
            if (t.GetComponentsInChildren<Image>()[1].sprite == icon)
                return;
        }

        Transform legendTransform = Instantiate(_ligendPrefub, transform);        
        legendTransform.localScale = Vector3.one;

        legendTransform.GetComponent<RectTransform>().localPosition = Vector3.zero;

        RectTransform rT = (legendTransform.GetComponent<RectTransform>());

        // Rows start at half this panel's width and step down 160 each. The first row sits at y
        // -80 and the second at -240.
        rT.localPosition += Vector3.right * GetComponent<RectTransform>().rect.width / 2;

        rT.localPosition -= Vector3.up * _offsetY;

        foreach(LegendByIcon lI in _legendsByIcons)
        {
            if(lI.icon == icon)
            {
                legend = XLocalization.Get(lI.legend);
                break;
            }
        }

        Image img = legendTransform.GetComponentsInChildren<Image>()[1];
        img.sprite = icon;
        img.color = color;

        legendTransform.GetComponentInChildren<Text>().text = legend;

        _offsetY += _step;

        _legendsTransform.Add(legendTransform);
    }

    [Serializable]
    public class LegendByIcon
    {
        public Sprite icon;
        public string legend;
    }
}
