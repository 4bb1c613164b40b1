/*
 * Shows the on-screen prompt buttons for boss super attacks. The boss AI calls StartButton1 for
 * hand kicks, StartButton2 for explosions, and ResetState when a super attack ends or the boss
 * dies. HideButtons and ShowButtons toggle only the Image, not the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMovesMainHero : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _buttonMoves;

    private GameObject _lastCurerntButton;

    [ContextMenu("StartButton 1")]
    public void StartButton1()
    {
        _buttonMoves[0].SetActive(true);
        _buttonMoves[0].GetComponent<Image>().enabled = true;
    }

    [ContextMenu("StartButton 2")]
    public void StartButton2()
    {
        _buttonMoves[1].SetActive(true);
        _buttonMoves[1].GetComponent<Image>().enabled = true;
    }

    public void ResetState()
    {
        // Deactivates every prompt, then re-enables their images, so the next Start call shows a
        // visible button even after HideButtons.
        foreach (var item in _buttonMoves)
        {
            item.SetActive(false);
        }

        ShowButtons();
    }

    public void HideButtons()
    {
        foreach (var item in _buttonMoves)
        {
            item.GetComponent<Image>().enabled = false;
        }
    }

    public void ShowButtons()
    {
        foreach (var item in _buttonMoves)
        {
            item.GetComponent<Image>().enabled = true;
        }
    }
}
