using UnityEngine;
using UnityEngine.UI;

public class IA : MonoBehaviour
{

    public int velocidade = 5;

    // funcionamento da máquina de estados
    //
    // a máquina de estados da IA é representada por um valor booleano.
    // se o estado atual é true, o inimigo está saudável: se tocar no jogador, o jogo acaba (Game Over).
    // se o estado está false, o inimigo está doente: se tocar no jogador, ele próprio morre.
    // o estado inicial da IA é sempre true; depois de ficar doente, volta para true em 10 segundos.
    public bool estadoAtual = true;

    public Transform fim;
    public Text texto;

    public Material corDoente;
    public Material corBom;

    public Transform home;
    float tempoDoente = 0;

    // declara um vetor3 privado que armazena a direção para onde a IA está caminhando.
    private Vector3 direcaoAtual;

    // Use this for initialization
    void Start()
    {
        // o inimigo inicia sempre caminhando na direção do seu forward
        direcaoAtual = transform.forward;
    }

    // Update is called once per frame
    void Update()
    {
        // adiciona rápidos passos do valor de velocidade vezes a direção atual ao transform da IA.
        transform.Translate(direcaoAtual * velocidade * Time.deltaTime);

        // The last argument is how long, in seconds, the debug line stays drawn.
        Debug.DrawRay(transform.position, transform.up, Color.green, 0.51f);

        // começa um loop while
        // a condição do loop observa se houve alguma interseção de colisão entre a IA e um objeto na cena
        // se todas as direções estão bloqueadas, para depois de 100 voltas e tenta de novo no próximo frame.
        int voltas = 0;
        while (voltas++ < 100 && Physics.Raycast(transform.position, transform.up, out RaycastHit raios, 0.51f))
        {
            // se a IA encosta em um objeto na cena, ela roda um múltiplo aleatório de 90 graus no eixo z.
            // isso faz a IA mudar de sentido no mapa.
            transform.Rotate(0, 0, 90 * Random.Range(-3, 3));

            // se a IA encosta no player, depende do estado dela:
            // se é saudável (estadoAtual == true), mata o player, dando GameOver.
            // se é doente (estadoAtual == false), o player ganha 150 pontos e ela morre.
            if (raios.collider.tag == "Player")
            {
                // Game over also sets timeScale to 0, so the loop keeps rotating only while the
                // ray still hits.
                if (estadoAtual == true)
                {
                    texto.text = "Game Over!";
                    fim.gameObject.SetActive(true);
                    Time.timeScale = 0;
                }
                else
                {
                    // The hit object is assumed to carry a Player component; otherwise this
                    // throws.
                    raios.transform.GetComponent<Player>().ganhaPontos(150);
                    // Morre moves the enemy home, so the next raycast no longer hits the player
                    // and the loop can end.
                    Morre();
                }
            }
        }

        // se a IA está doente, começa a contar o seu tempo doente
        if (estadoAtual == false)
        {
            // deltaTime is 0 while paused, so the sick timer does not advance during a frozen
            // game.
            tempoDoente += Time.deltaTime;

            // depois de 10 segundos, ela fica bem de novo
            if (tempoDoente >= 10)
            {
                // muda o estado e a cor visual de volta para saudável, e reinicia o contador de tempo doente.
                estadoAtual = true;
                GetComponent<MeshRenderer>().material = corBom;
                tempoDoente = 0;
            }
        }
    }

    /// <summary>
    /// Calling this while already sick does not reset tempoDoente, so a second bonus does not
    /// extend the 10 seconds.
    /// </summary>
    public void FicaDoente()
    {
        // muda a cor para doente e o estado para false; depois de 10 segundos o Update
        // volta para o estado saudável.
        GetComponent<MeshRenderer>().material = corDoente;
        estadoAtual = false;
    }

    /// <summary>
    /// Dying also restores health, so a respawned enemy is dangerous again immediately.
    /// </summary>
    public void Morre()
    {
        // muda o estado e a cor para saudável, e reseta o tempo
        estadoAtual = true;
        GetComponent<MeshRenderer>().material = corBom;
        tempoDoente = 0;

        // redefine a posição da IA para a posição inicial (home).
        transform.position = home.position;
    }
}
