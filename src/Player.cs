using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public int velocidade = 5;

    // variaveis de posição
    // é criado um array vazio para armazenar pontos invísiveis na frente da bola 
    // e uma pré-determinação da UI de pontuação
    public Transform[] pontosCheck;
    public Text pontos;

    //pré-determinação da UI de vitória  ou derrota
    public Transform fim;
    public Text texto;

    // um array vazio para armazenar os inimigos
    public Transform[] inimigos;

    //sons
    public AudioSource bonus, pontoSom;

    // declara Vector3s para a direção atual e a próxima direção do jogador.
    private Vector3 direcaoAtual, proxDirecao;

    // declara ints para o input de direção e bools de checagem.
    private int x, z;
    /// <summary>
    /// These fields are never read; the Aux locals in Update do the work.
    /// </summary>
    private bool obstaculoProx, obstaculoAtual;

    // total de pontuação;
    private int pontuacaoAtual = 0;


    // Use this for initialization
    void Start()
    {
        // garante a velocidade normal do jogo, caso tenha sido alterada antes
        Time.timeScale = 1f;

        // Starting at zero keeps the player still until the first key press.
        direcaoAtual = Vector3.zero;

    }

    // Update is called once per frame
    void Update()
    {
        // lê o input do jogador por wasd e guarda a próxima direção em x e z
        // (mantém a anterior se nenhuma tecla for pressionada).
        if (Input.GetKeyDown("w"))
        {
            z = 1;
            x = 0;
        }
        else if (Input.GetKeyDown("s"))
        {
            z = -1;
            x = 0;
        }

        // A separate if lets a horizontal key pressed in the same frame override a vertical one.
        if (Input.GetKeyDown("a"))
        {
            z = 0;
            x = -1;
        }
        else if (Input.GetKeyDown("d"))
        {
            z = 0;
            x = 1;
        }
        // monta o vetor3 de próxima direção a partir de x e z;
        proxDirecao = new Vector3(x, 0, z);

        // variáveis auxiliares de checagem de obstáculos;
        bool obstaculoProxAux = false, obstaculoAtualAux = false;

        // checa, por raycast a partir de cada ponto, se há obstáculo na próxima direção;
        foreach (Transform pt in pontosCheck)
        {
            // Rays are only 0.02 long, so a check point must sit almost touching a wall to detect
            // it.
            Debug.DrawRay(pt.position, proxDirecao, Color.green, 0.02f);
            if (Physics.Raycast(pt.position, proxDirecao, 0.02f))
            {
                obstaculoProxAux = true;
            }
        }
        // checa se há obstáculo na direção atual;
        foreach (Transform pt in pontosCheck)
        {

            // This draws the next direction although the raycast below tests the current one.
            Debug.DrawRay(pt.position, proxDirecao, Color.green, 0.02f);
            // With direcaoAtual zero the raycast has no direction and should find nothing.
            if (Physics.Raycast(pt.position, direcaoAtual, 0.02f))
            {
                obstaculoAtualAux = true;
            }

        }
        // se a próxima direção está livre, ela passa a ser a atual;
        if (!obstaculoProxAux)
        {
            // The turn is only taken once every check point is clear, which buffers a key until
            // the gap is reached.
            direcaoAtual = proxDirecao;
        }
        // se há obstáculo na direção atual, para o player com Vector3.zero.
        if (obstaculoAtualAux)
        {
            // This runs after the switch, so a blocked current direction stops the player even
            // when a new one was accepted.
            direcaoAtual = Vector3.zero;
        }


        // move o player na direção atual;
        transform.Translate(direcaoAtual * velocidade * Time.deltaTime);
    }

    // trata a coleta de pontos e bônus;
    private void OnTriggerEnter(Collider other)
    {
        // se é um bônus, ganha 50 pontos e deixa os inimigos doentes;
        if (other.transform.tag == "Bonus")
        {
            // Any trigger that is not tagged Bonus counts as a 10 point pickup below.
            ganhaPontos(50);
            Destroy(other.gameObject);
            bonus.Play();

            // pra cada inimigo na cena
            foreach (Transform i in inimigos)
            {
                // deixa o inimigo doente;
                i.GetComponent<IA>().FicaDoente();

            }
        }
        else
        {
            ganhaPontos(10);
            pontoSom.Play();
            Destroy(other.gameObject);
        }
    }

    // função para lidar com a soma de pontos.
    public void ganhaPontos(int qtdPontos)
    {
        pontuacaoAtual += qtdPontos;

        // mostra os pontos com 5 dígitos:
        pontos.text = pontuacaoAtual.ToString("D5");
    }
}
