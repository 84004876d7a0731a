using UnityEngine;

public class MovimentoPlayer : MonoBehaviour
{
    // determina a variavel velocidade, e declara uma referência ao componente rigidbody.
    public float moveSpeed;

    private Rigidbody myRigidbody;

    // declara 2 vetores de 3 eixos.
    private Vector3 moveInput;
    private Vector3 moveVelocity;


    // usando o comando GetComponent, estamos armazenando o componente rigidbody
    // do nosso player, para controlar o movimento do player.
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody>();
    }

    // atualiza o vetor 3 do moveInput, lendo o input do jogador;
    // também atualiza o vetor 3 de moveVelocity, multiplicando o input pela velocidade de movimento.
    void Update()
    {
        // GetAxisRaw gives -1, 0 or 1 with no smoothing, so diagonals have length about 1.41 and
        // move faster.
        moveInput = new Vector3(Input.GetAxisRaw("Horizontal"), 0f, Input.GetAxisRaw("Vertical"));
        // Velocity is computed in Update but applied in FixedUpdate so physics gets a steady value
        // per step.
        moveVelocity = moveInput * moveSpeed;
    }

    // determina a velocidade do rigidbody.
    private void FixedUpdate()
    {
        // Setting velocity directly overrides gravity and collisions' momentum each physics step.
        myRigidbody.velocity = moveVelocity;
    }
}
