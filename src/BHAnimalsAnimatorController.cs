/*
 * Drives an animal's Animator. Each frame it eases the agent's desired speed into the Speed
 * parameter, and it fires one of two attack triggers at random. On death it turns off the Animator
 * so the child rigidbodies fall as a ragdoll.
 */
using UnityEngine;
using UnityEngine.AI;

public class BHAnimalsAnimatorController : MonoBehaviour {

    public NavMeshAgent agent;
    public Animator animator;
    public float speed;
    float timeAttack;
    void Update()
    {
        // Each frame closes 10% of the gap to the agent's desired speed. That smooths sudden
        // changes in the blend value.
        speed = Mathf.Lerp(speed, agent.desiredVelocity.magnitude, 0.1f);
        animator.SetFloat("Speed", speed);
    }

    public void PlayerDamage()
    {
       
    }

    public void Attack()
    {
        // With int bounds Random.Range leaves out the maximum, so attack is 0 or 1.
        int attack = Random.Range(0, 2);
        if(attack == 0)
        {
            animator.SetTrigger("attack1");
        }
        if (attack == 1)
        {
            animator.SetTrigger("attack2");
        }
    }

    public void OnDeath()
    {
        animator.enabled = false;
        var rigidbodies = GetComponentsInChildren<Rigidbody>();
        foreach (var item in rigidbodies)
        {
            item.isKinematic = false;
        }
    }

}
