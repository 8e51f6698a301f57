/*
 * Links a body to its controlling CEnemy and to the model object that CEnemy.Create chose.
 */
using UnityEngine;

public class CEnemyBody : MonoBehaviour
{
    public CEnemy mpEnemy;
    public GameObject mpEnemyObj;
}
