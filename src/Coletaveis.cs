/*
 * Declares victory when this object has no child objects left, freezing time and showing the end
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coletaveis : MonoBehaviour
{
    public Transform fim;
    public Text texto;

    // Update is called once per frame
    void Update()
    {
        if (transform.childCount == 0)
        {
            Time.timeScale = 0;
            texto.text = "Vitória!";
            fim.gameObject.SetActive(true);
        }
    }
}
