using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Cenas : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Scene names must match entries in the build settings exactly, or LoadScene fails at runtime.
    /// </summary>
    public void ChamaCenaMenu() 
    {
        SceneManager.LoadScene("1Menu");
    }
    public void ChamaCenaDoJogo3D()
    {
        SceneManager.LoadScene("2Jogo");
    }
    public void Sair() 
    {
        Application.Quit();
    }
}
