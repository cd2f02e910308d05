using dradevan.Item;
using dradevan.Tools;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// GodBLL.ReadData: the 18 tables of StreamingAssets/Table go through TableReader and Read_Data_33 into the lists the jobs read.
    public class DataTests : GameTest
    {
        [Fact]
        public void ReadData_fills_the_tables_the_jobs_use()
        {
            Resources.Register("Prefabs/UI/StartLoadingRoot", () => new GameObject("StartLoadingRoot")); // no boot, only the tables
            GodBLL god = new GameObject("God").AddComponent<GodBLL>();
            GodBLL.publicData = new PublicData();
            // The error count is taken before loading, so an equal count afterwards means no table
            // logged an error while it was parsed.
            int errors = UnityEngine.Debug.ErrorCount;
            god.ReadData();
            PublicData data = GodBLL.publicData;
            Assert.Equal(errors, UnityEngine.Debug.ErrorCount);

            // items: the first hero choice gives the Lgn trial card 50014, the gift boxes unpack, 40005 is gold
            Assert.Equal((int)Enum_ItemID.ShiYong_ligong, data.From_ID5_To_EnumIndex(50014));
            Assert.Equal("2*3", data.Get_DaoJu_Node(50014).roleType_level);
            Assert.Equal((int)Enum_ItemID.Revive_2_6, data.Get_DaoJu_Node_33_From_ID_5(30039).enumIndex);
            Assert.Equal(Enum_ItemID.XiaoJinBi, data.Get_JiangLi_DaoJu(40005));
            DaoJu_Node_33 qmx = data.Get_DaoJu_Node_33_From_ID_5(30001);
            Assert.Equal(new[] { 999, 999, 999, 999, 999 }, qmx.enum_libao);
            Assert.Equal(4, data.list_DaoJu_ShengJi.Count);

            // stages: stage 1 is the tutorial and open, its next stage is 2
            Assert.Same(data.List_JiangLi_Stage[1], data.StageStar_Node_Teach);
            Assert.Equal(9, ConstValue.prefab_StageStar_fenjie[1]);
            Assert.Equal("2", data.List_JiangLi_Stage[1].strStageStarData[16]);
            // Stage keys are not contiguous; 1001 is read into the same dictionary as stages 1, 2
            // and 3.
            Assert.True(data.List_JiangLi_Stage.ContainsKey(1001));

            // shops, prizes, wheel, skills, properties, star-open, tips, missions
            Assert.Equal("钻石500", data.Dic_ShangCheng_RMB_Data[1].strStageStarData[0]);
            Assert.Equal(20001, data.Dic_Shop_Game_Data[1].daoJu_Node_33.itemId);
            Assert.Equal(new[] { "1", "2", "3", "4" }, data.list_HuanLeShangCheng_Data.ConvertAll(n => n.strStageStarData[0]));
            Assert.Equal(10, data.List_Active_Data_ZhuanPan.Count);
            // Every form's first skill ID, taken from arrRoleAttr, must have a row in the skill
            // table.
            for (int f = 0; f < (int)RoleData.NSNS_FormType.EnumLength; f++)
                Assert.True(data.List_Skill_Data.ContainsKey(int.Parse(PublicData.arrRoleAttr[f, (int)PublicData.Enum_RoleAttrIndex.Skill_ID_1])));
            Assert.Equal(16f, CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_BaseSpeed));
            Assert.Equal("无尽模式", data.Dic_StarOpen_Data[5].strStageStarData[3]);
            // There is one tip row per Enum_TipsType value, so the list's count matches
            // Enum_TipsType.Length.
            Assert.Equal((int)Enum_TipsType.Length, data.list_Tips.Count);
            Assert.Equal(5, data.list_Mission_Main.Count);
            Assert.Equal(3, data.list_Mission_Other.Count);
            // Gem drop data is looked up by stage mode and carries the mode it was found for.
            Assert.Equal(Enum_StageMode.普通关卡, data.Get_Gem_Drop_Data(Enum_StageMode.普通关卡).enumGemDropMode);
        }
    }
}
