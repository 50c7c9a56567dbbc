/*
 * Groups the dialogue data one asset holds: a shared per-stage SerifText, the per-character stage
 * lines in StageSerifPerChara, and separate SerifText lists for charge stages and for scenes
 * outside a stage. The properties expose the serialized objects themselves, so changes made
 * through them alter the stored data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameTextData;

namespace GameTextData
{
    /// <summary>
    /// 台詞データ
    /// </summary>
    [Serializable]
    public class SerifData
    {

        /// <summary>
        /// 全キャラ共通　ステージ毎のの台詞
        /// </summary>
        [SerializeField, Space(5)]
        private SerifText 共通台詞;

        /// <summary>
        /// 専用の台詞
        /// </summary>
        [SerializeField, Space(5)]
        private StageSerifPerChara キャラ別ステージ台詞;

        /// <summary>
        /// 課金ステージ専用台詞
        /// </summary>
        [SerializeField, Space(5)]
        private List<SerifText> 課金ステージ台詞 = new List<SerifText>();

        /// <summary>
        /// 無しステージ専用の台詞
        /// </summary>
        [SerializeField, Space(5)]
        private List<SerifText> ステージ外台詞 = new List<SerifText>();


        public SerifText CommomSerif
        {
            get
            {
                return 共通台詞;
            }
        }

        public StageSerifPerChara StageSerifPerChara
        {
            get
            {
                return キャラ別ステージ台詞;
            }
        }

        /// <summary>
        /// Returns the serialized list by reference, not a copy.
        /// </summary>
        public List<SerifText> ChargesStageSerif
        {
            get
            {
                return 課金ステージ台詞;
            }
        }

        public List<SerifText> OutOfStageSerif
        {
            get
            {
                return ステージ外台詞;
            }
        }
    }
}
