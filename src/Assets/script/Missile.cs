/*
 * Flies straight ahead every frame. When it touches anything outside its shooter's hierarchy, it
 * sends takedmg with the shooter and destroys itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    public Basic_anim mono;
    public float speed = 20;

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.gameObject == mono.gameObject)
        {
            return;
        }
        other.gameObject.SendMessage("takedmg", mono, SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }
}
