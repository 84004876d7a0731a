using UnityEngine;

public class Teleport : MonoBehaviour
{
    public Transform destino;

    // quando algo colidir com o collider do teleport,
    // recebe a posição do destino;
    private void OnCollisionEnter(Collision other)
    {
        print("Colidiu");
        // Any colliding object is moved, including enemies; destino must not sit inside another
        // teleport collider or objects bounce between them.
        other.transform.position = destino.position;
    }
}
