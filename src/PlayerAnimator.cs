/*
 * Each frame copies the watched character's isWalking flag into the Animator's RunFWD bool, using
 * the Animator on this same object.
 */
using UnityEngine;

public class PlayerAnimator : MovingCharacter
{
    private const string IS_WALKING = "RunFWD";
    private Animator animator;

    [SerializeField] public MovingCharacter character;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetBool(IS_WALKING, character.isWalking);
    }
}
