/*
 * Holds a role's local flag, ID and hit points for GameManager. SetAttackStatus tints all child
 * sprites red while the role attacks and white otherwise. AIAttack, whatever type it is given,
 * starts AIRoleControl.MoveGun with a random aim time of 1 to 6 seconds.
 */
using UnityEngine;

public class RoleBase : MonoBehaviour {

    public bool mLocalPlayer = false;
    public int mID = 0;
    public int mHp = 1;
    

    public void SetAttackStatus(bool bAttacked)
    {
        SpriteRenderer[] spriteRenderer = transform.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < spriteRenderer.Length; i++)
        {
            if (bAttacked)
            {
                spriteRenderer[i].color = Color.red;
            }
            else
            {
                spriteRenderer[i].color = Color.white;
            }
        }
    }

    public void AIAttack(AI_Type aiType)
    {
        AIAttack_0();
    }

    void AIAttack_0()
    {
        AIRoleControl aiRoleControl = this.GetComponent<AIRoleControl>();
        if (aiRoleControl != null)
        {
            float fTime = Random.Range(1f, 6f);
            aiRoleControl.MoveGun(fTime);
        }
    }
}
