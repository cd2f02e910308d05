/*
 * Tests that PublicData, RoleData and GodBLL keep their state in PlayerPrefs. Each test changes a
 * value through one object, then builds a new PublicData or RoleData, which can only get the value
 * from the saved keys. This proves the value was saved and not just held in memory. The cases
 * covered are currency, role and weapon levels, chongke unlock and level, and stage ratings.
 */
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// PublicData / GodBLL rules that rest on the core classes (RoleData, ConstValue, PlayerPrefs keys).
    public class CoreTests : GameTest
    {
        [Fact]
        public void CurrencyIsSavedEncodedAndCutOnlyWhenEnough()
        {
            PublicData data = new PublicData();
            // Set as the shared instance before any change, so anything that reads
            // GodBLL.publicData sees the same object this test changes.
            GodBLL.publicData = data;
            data.attrJinBi = 500;
            Assert.NotEqual(500, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyMoneyNum.ToString()));   // stored encoded
            Assert.Equal(500, new PublicData().attrJinBi);                                         // a reload decodes it
            // The balance is 500, so cutting 501 fails, and the reload below shows that the failed
            // cut saved nothing.
            Assert.False(data.JinBi_Cut(501));
            Assert.Equal(500, new PublicData().attrJinBi);

            // The changes add up on attrGouYu: 30 - 12 = 18, both in memory and after a reload.
            data.Change_Num_XiaoZuanShi(30, false);
            data.Change_Num_XiaoZuanShi(-12, false);
            Assert.Equal(18, data.attrGouYu);
            Assert.Equal(18, new PublicData().attrGouYu);
        }

        [Fact]
        public void RoleLevelsAreSavedPerRoleAndReadBack()
        {
            RoleData dama = new RoleData(RoleData.NSNS_FormType.Dama);
            Assert.Equal(1, dama.level);
            // Row 1 of arrRoleAttr is the row this test compares Dama's levelMax against.
            Assert.Equal(int.Parse(PublicData.arrRoleAttr[1, (int)PublicData.Enum_RoleAttrIndex.MaxLevel]), dama.levelMax);
            Assert.Equal("广场舞大妈", dama.strName);
            dama.level = 3;
            dama.Save();
            Assert.Equal(3, new RoleData(RoleData.NSNS_FormType.Dama).level);
            // Saving Dama changes only its own key, so Lgn still loads at the default level 1.
            Assert.Equal(1, new RoleData(RoleData.NSNS_FormType.Lgn).level);

            RoleData tuoShen = new RoleData(RoleData.RoleType.TuoShen);
            tuoShen.level = 2;
            tuoShen.levelWeapon = 4;
            tuoShen.Save();
            RoleData back = new RoleData(RoleData.RoleType.TuoShen);
            Assert.Equal(2, back.level);
            Assert.Equal(4, back.levelWeapon);
            // ShuiShen was never saved, so its weapon level is the default, 1.
            Assert.Equal(1, new RoleData(RoleData.RoleType.ShuiShen).levelWeapon);
        }

        [Fact]
        public void UnlockedChongkeBecomesCurrentAndItsLevelCounts()
        {
            // One RoleData per form index 0 to 5; the chongke queries below read this array.
            GodBLL.NSNS_formData = new RoleData[6];
            for (int i = 0; i < 6; i++)
            {
                GodBLL.NSNS_formData[i] = new RoleData((RoleData.NSNS_FormType)i);
            }
            Assert.False(GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Xihanan));

            // as the chongke view saves a bought one
            PlayerPrefs.SetString("Unlock_" + RoleData.NSNS_FormType.Xihanan, "Unlock_");
            GodBLL.ResetFormType();
            Assert.Equal(RoleData.NSNS_FormType.Xihanan, GodBLL.formType_NSNS);
            Assert.Equal((int)RoleData.NSNS_FormType.Xihanan, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUseForm.ToString()));
            Assert.Equal(1, GodBLL.GetChongkeLevel());
            Assert.False(GodBLL.IsChongkeMaxLevel());

            RoleData form = GodBLL.NSNS_formData[(int)RoleData.NSNS_FormType.Xihanan];
            form.level = form.levelMax;
            form.Save();
            // The slot gets a newly loaded RoleData, so GetChongkeLevel sees the saved level and
            // not the changed object.
            GodBLL.NSNS_formData[(int)RoleData.NSNS_FormType.Xihanan] = new RoleData(RoleData.NSNS_FormType.Xihanan);
            Assert.Equal(form.levelMax, GodBLL.GetChongkeLevel());
            Assert.True(GodBLL.IsChongkeMaxLevel());
            Assert.Equal(1, GodBLL.GetChongkeNum_OnLevel(form.levelMax));
        }

        [Fact]
        public void StagePingJiIsReadFromItsSaveKey()
        {
            GodBLL.publicData = new PublicData();
            for (int i = 1; i <= 3; i++)
            {
                GodBLL.publicData.List_JiangLi_Stage[i] = new StageStar_Node();
            }
            // Three entries, so prefab_StagePingJi has three rows. Column 0 is the stage id (row 1
            // is stage 2) and column 1 is the grade: S for stage 1, B for stage 2.
            PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyStagePingJiSave.ToString(), "1*3,2*1,3*0");
            int[,] pingJi = dradevan.Tools.ConstValue.prefab_StagePingJi;
            Assert.Equal(3, pingJi.GetLength(0));
            Assert.Equal(2, pingJi[1, 0]);
            Assert.Equal((int)Enum_StageScoreGrade.S, pingJi[0, 1]);
            Assert.Equal((int)Enum_StageScoreGrade.B, pingJi[1, 1]);
        }
    }
}
