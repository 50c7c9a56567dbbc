/*
 * A label tenkey whose labels show entries of kana chosen by each button's counter, and whose
 * answer check compares the label texts, in order, with answer_string. A match plays an optional
 * sound and calls TenkeyInvail after 0.12 s. A mismatch plays an optional sound and lights the
 * error lamp. The result goes to the GameManager only when one exists, either alone or together
 * with 送信タグ, depending on 結果の送信方式.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class KanaLabelTenkey : LabelTenkey
{
    [SerializeField]
    List<string>   kana = new List<string>();
    [Space ( 5 )]
    [SerializeField]
    List<string>  answer_string = new List<string>();

    protected override void Start()
    {
        base.Start();
        ラベル.ForEach(t => t.text = kana[0]);
    }

    protected override void DisplayChange ()
    {
        // The counter value is used as an index into kana, so kana needs an entry for every value
        // the counter can reach.
        string _load = kana[count[TouchedNo]];
        ラベル[TouchedNo].text = _load;
        
        base.DisplayChange();
    }

    public override void AnswerChecker ()
    {
        var _result = StrigAnswerChecker();

        if ( _result )
        {
            CaseMathc();
        }
        else
        {
            CaseUnMatch();
        }

        if ( !Singleton<GameManager>.Instance.IsNull() )
        {
            SendResuld(_result);
        }
    }

    void CaseMathc ()
    {
        if ( 正解の音を == EscapeGameData.IsPlaySound.する )
        {
            AudioController.Play( 正解音名 );
        }

        Invoke ( "TenkeyInvail" , 0.12f );
    }

    void CaseUnMatch ()
    {
        if ( 不正解の音を == EscapeGameData.IsPlaySound.する )
        {
            AudioController.Play ( 不正解音名 );
        }

        LightOnErrorLamp ();
    }

    void SendResuld ( bool _result )
    {
        if ( 結果の送信方式 == SendResultType.結果だけ送信する )
        {
            Singleton<GameManager>.Instance.GetAnswerWithTenkey ( _result );
        }
        else if ( 結果の送信方式 == SendResultType.タグ付きで送信する )
        {
            Singleton<GameManager>.Instance.GetAnswerWithTenkey ( 送信タグ , _result );
        }
    }

    bool StrigAnswerChecker ()
    {
        List<string> _s = new List<string> ();
        ラベル.ForEach ( t => _s.Add ( t.text ) );
        // Reads the first two labels and the first two answers, so both lists need at least two
        // entries or this line throws.
        string _load_s = PublicMethod.StringBuild ( _s[ 0 ] , _s[ 1 ] );
        string _ans_s = PublicMethod.StringBuild ( answer_string[ 0 ] , answer_string[ 1 ] );

        bool _judge = answer_string.SequenceEqual ( _s );

        return _judge;
    }
}
