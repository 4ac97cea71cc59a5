/*
 * Attaching this MonoBehaviour adds no behaviour, because its Start and Update contain no
 * statements.
 */
using UnityEngine;

public class optimizer : MonoBehaviour
{

    void Start()
    {


    }
    void Update()
    {




    }




}
