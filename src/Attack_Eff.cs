/*
 * Shows a floating attack number. setAttack writes the value, turns the inner object for the left
 * side and queues the whole object's removal 0.6 seconds later. SetParent moves it under the
 * "DamageScore" master and mirrors its x scale for left-side summon types.
 */
using UnityEngine;

public class Attack_Eff : Master 
{
    public UILabel      _lbAttack;
    public GameObject   _AttackObj;

    void Start () 
    {

    }

    void Update () 
    {

    }

    public void setAttack( bool bLeft, int nAtt )
    {
        _lbAttack.text = nAtt.ToString();

        // Turning the inner object 180 degrees about y is the only left-side change here;
        // SetParent applies its own x mirror separately.
        if( bLeft )
        {
            _AttackObj.transform.localEulerAngles = new Vector3( 0.0f, 180.0f, 0.0f );
        }

        DestroyObject( this.gameObject, 0.6f );
    }

    public void SetParent( eSummonType SummonType )
    {
        // _SUMMON_L and _MAIN_L get x scale -1 and _SUMMON_R and _MAIN_R get scale one. Any other
        // type leaves the parent and scale unchanged.
        if( SummonType == eSummonType._SUMMON_L )
        {
            GameObject iParent = @var.FindMaster( "DamageScore" ).gameObject;
            this.transform.parent = iParent.transform;
            this.transform.localScale = new Vector3( -1.0f, 1.0f, 1.0f );
        }
        else if( SummonType == eSummonType._SUMMON_R )
        {
            GameObject iParent = @var.FindMaster( "DamageScore" ).gameObject;
            this.transform.parent = iParent.transform;
            this.transform.localScale = Vector3.one;
        }
        else if( SummonType == eSummonType._MAIN_L )
        {
            GameObject iParent = @var.FindMaster( "DamageScore" ).gameObject;
            this.transform.parent = iParent.transform;
            this.transform.localScale = new Vector3( -1.0f, 1.0f, 1.0f );
        }
        else if( SummonType == eSummonType._MAIN_R )
        {
            GameObject iParent = @var.FindMaster( "DamageScore" ).gameObject;
            this.transform.parent = iParent.transform;
            this.transform.localScale = Vector3.one;
        }
    }
}
