/*
 * An Item subclass for a spiritual root whose positive stats grow by a random 1 to 4 each time its
 * age rises. Experience comes through GetExp. Update calls Practiselingen, which compares it with
 * 100 × 1.15^age and, when it is met, raises the age, resets experience and grows the stats, with
 * no upper limit. GetToolTipText extends the base tooltip with age and element for most types, or
 * with a fill state for the Qi type.
 */
using System;using System.Collections.Generic;using UnityEngine;

		/// <summary>
		/// 灵根
		/// </summary>
		public class linggen : Item
		{
			public linggendengji Dengji { get; set; }
			public linggenleixing Leixing { get; set; }
			/// <summary>
			/// 灵根增加的属性
			/// </summary>
			public int Jingli { get; set; }
			public int Lingdong { get; set; }
			public int Jingzhun { get; set; }
			public int Huti { get; set; }
			public int Gedang { get; set; }
			public int Kuangbao { get; set; }
			public enum linggendengji
			{
				shinian,
				bainian,
				qiannian,
				wangnian,
				shanggu,
				tiandi
			}
			public enum linggenleixing
			{
				Huo,
				Jing,
				Mu,
				Shui,
				Tu,
				Za,
			    Qi
			}
			public linggen(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice, int jingli, int lingdong, int jingzhun, int huti, int gedang, int kuangbao,linggendengji dengji,linggenleixing leixing) : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
			{
				this.Jingli = jingli;
				this.Lingdong = lingdong;
				this.Jingzhun = jingzhun;
				this.Huti = huti;
				this.Gedang = gedang;
				this.Kuangbao = kuangbao;
				this.Dengji = dengji;
				this.Leixing = leixing;
			}
			public void Update()
			{
				Practiselingen();
			}
			/// <summary>
			/// Age starts at 1, so the first threshold is 115.
			/// </summary>
			public int Currentnianfeng = 1;

		    /// <summary>
			/// 灵气增加
			/// </summary>
			public int CurrentExp;
			public int NextnianExp;
			/// <summary>
			/// 增加属性
			/// </summary>
			public void Addproperty()
			{
			    if (this.Jingli > 0)
			    {
			        // Unity's integer Random.Range excludes its upper bound, so each positive stat
			        // gains 1 to 4, rolled separately for each stat.
			        this.Jingli += UnityEngine.Random.Range(1, 5);
			    }
                if (this.Lingdong > 0)
                {
                    this.Lingdong += UnityEngine.Random.Range(1, 5);
                }
                if (this.Gedang > 0)
                {
                    this.Gedang += UnityEngine.Random.Range(1, 5);
                }
                if (this.Kuangbao > 0)
                {
                    this.Kuangbao += UnityEngine.Random.Range(1, 5);
                }
                if (this.Jingzhun > 0)
                {
                    this.Jingzhun += UnityEngine.Random.Range(1, 5);
                }
                if (this.Huti > 0)
                {
                    this.Huti += UnityEngine.Random.Range(1, 5);
                }
            }
			/// <summary>
			/// 练习灵根
			/// </summary>
			public void Practiselingen()
			{
			    // The int cast truncates: age 1 needs 115 and age 2 needs 132. Each call gains at
			    // most one age step, and surplus experience is dropped.
			    NextnianExp = (int)(100 * Mathf.Pow(1.15f, Currentnianfeng));
				if (CurrentExp >= NextnianExp)
				{
					Currentnianfeng = Currentnianfeng + 1;
					CurrentExp = 0;
					Addproperty();
				}
			}
			//返回属性
			private string returnshuxing()
			{
				// Same separator-free concatenation as the skill tooltip, covering six stats with
				// no health or mana.
				string shuxing = string.Empty;
				if (Jingli > 0)
				{
					shuxing += "气力+" + Jingli;
				}
				if (Lingdong > 0)
				{
					shuxing += "灵动+" + Lingdong;
				}
				if (Jingzhun > 0)
				{
					shuxing += "精准+" + Jingzhun;
				}
				if (Gedang > 0)
				{
					shuxing += "格挡+" + Gedang;
				}
				if (Huti > 0)
				{
					shuxing += "护体+" + Huti;
				}
				if (Kuangbao > 0)
				{
					shuxing += "狂暴+" + Kuangbao;
				}
				return shuxing;
			}
			public void GetExp(int exp)
			{
				CurrentExp += exp;
			}
			public override string GetToolTipText()
			{
				// The Qi type takes the second branch, which is why the switch below has no Qi
				// case.
				if (Leixing != linggenleixing.Qi)
				{
				    string msgfirst = base.GetToolTipText();
				    string currentzuanshu = Currentnianfeng.ToString();
				    string lingentype = string.Empty;
				    switch (Leixing)
				    {
				        case linggenleixing.Huo:
				            lingentype = "火";
				            break;
				        case linggenleixing.Jing:
				            lingentype = "金";
				            break;
				        case linggenleixing.Mu:
				            lingentype = "木";
				            break;
				        case linggenleixing.Shui:
				            lingentype = "水";
				            break;
				        case linggenleixing.Tu:
				            lingentype = "土";
				            break;
				        case linggenleixing.Za:
				            lingentype = "杂";
				            break;
				    }
				    // {2} is the stat list and {3} the element name; {4}/{5} show current against
				    // needed experience.
				    string msglast = string.Format("{0}\n<color=blue>灵根年份：{1}({4}/{5})\n灵根类型:{3}\n{2}</color>", msgfirst, currentzuanshu,this.returnshuxing(), lingentype, this.CurrentExp,this.NextnianExp);
				    return msglast;
                }
				//当为气类灵根时
				else
				{
                    //充盈
				    string chongyingdu = string.Empty;
				    // NextnianExp is only refreshed by Practiselingen, so before its first run it
				    // is 0 and any experience counts as full.
				    if (CurrentExp < NextnianExp)
				    {
				        chongyingdu = "(没有充盈)";
				    }
				    else
				    {
				        chongyingdu = "(已充盈)";
				    }
				    string msgfitst = base.GetToolTipText();
				    // Here {1} is the stat list and {2}/{3} the experience pair, in a different
				    // order from the other branch.
				    string msglast = string.Format("{0}\n<color=blue>灵气充盈度:({2}/{3}){4}\n{1}</color>", msgfitst, returnshuxing(),CurrentExp,NextnianExp,chongyingdu);
				    return msglast;
                }
			}
		}
