/*
 * Loads a list of camera move steps from an XML file in the streaming assets CameraData folder.
 * Start resets the list and, when nameXML is set, starts a coroutine on the shared GameMainBLL
 * instance. That coroutine fetches the file with WWW and turns each child of Root into a
 * CameraMoveStep whose fields depend on its StepType. moveSteps is filled only after the download
 * finishes, so readers see an empty list until then.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class SkillCameraData : MonoBehaviour
{
    /// <summary>
    /// Holds one entry per child of Root, in document order.
    /// </summary>
    public List<CameraMoveStep> moveSteps;
    /// <summary>
    /// Base file name without extension, because Start appends ".xml". Null skips loading and
    /// leaves moveSteps empty.
    /// </summary>
    public string nameXML   =   null;

    // Use this for initialization
    void Start()
    {
        // The list is created here, so each Start drops earlier steps and the coroutine always has
        // a list to clear and fill.
        moveSteps = new List<CameraMoveStep>();
        if (nameXML != null)
        {
            LoadPostures(nameXML + ".xml");
        }
    }

    /// <summary>
    /// Builds streamingAssetsPath/CameraData/name. The coroutine runs on GameMainBLL.ins, not on
    /// this component; if that instance is null, nothing loads and nothing is logged.
    /// </summary>
    private void LoadPostures(string name)
    {
        string dir = Path.Combine(Application.streamingAssetsPath, "CameraData");
        string path = Path.Combine(dir, name);
        if (GameMainBLL.ins != null)
        {
            GameMainBLL.ins.StartCoroutine(LoadPostures_(path));
        }
    }

    private IEnumerator LoadPostures_(string path)
    {
        string xml = null;

        WWW www = new WWW(path);
        yield return www;
        xml = www.text;

        int i = 0;
        XmlElement e = null;
        string strTmp = null;
        try
        {
            XmlDocument doc = ConstTools.GetXmlDocument(xml);
            XmlElement root = doc.SelectSingleNode("Root") as XmlElement;
            // Clear runs only after the text has parsed, so a parse failure keeps the previous
            // steps. A file without Root clears them, then throws at root.ChildNodes.
            moveSteps.Clear();
            for (i = 0; i < root.ChildNodes.Count; i++)
            {
                // Every child must be an element. A comment or text node gives null here, and the
                // resulting exception ends the whole loop.
                e = root.ChildNodes[i] as XmlElement;
                strTmp = e.GetAttribute("StepType");
                // A missing StepType attribute reads as an empty string, so int.Parse throws and
                // loading stops.
                Enum_CameraMoveType step = (Enum_CameraMoveType)(int.Parse(strTmp));
                CameraMoveStep theStep = new CameraMoveStep();
                theStep.eStepType = step;
                switch (step)
                {
                    case Enum_CameraMoveType.NomoveJustWait:
                        strTmp = e.GetAttribute("Time");
                        // Parsed with the invariant culture, so decimals must use a dot, e.g.
                        // Time="1.5".
                        theStep.fStepTime = float.Parse(strTmp, CultureInfo.InvariantCulture);
                        break;
                    case Enum_CameraMoveType.PosCameraMove:
                        strTmp = e.GetAttribute("Time");
                        theStep.fStepTime = float.Parse(strTmp, CultureInfo.InvariantCulture);
                        strTmp = e.GetAttribute("PosCamera");
                        // Expects "x,y,z", e.g. "0,2.5,-10" gives Vector3(0, 2.5, -10). Fewer than
                        // three parts throws; extra parts are ignored.
                        string[] posCamera   =    strTmp.Split(',');
                        Vector3 posC        =   new Vector3(float.Parse(posCamera[0], CultureInfo.InvariantCulture), float.Parse(posCamera[1], CultureInfo.InvariantCulture), float.Parse(posCamera[2], CultureInfo.InvariantCulture));
                        theStep.posCamera   =   posC;
                        break;
                    case Enum_CameraMoveType.PosAimMove:
                        strTmp = e.GetAttribute("Time");
                        theStep.fStepTime = float.Parse(strTmp, CultureInfo.InvariantCulture);
                        strTmp = e.GetAttribute("PosAim");
                        string[] posAim     =    strTmp.Split(',');
                        Vector3 posA        =   new Vector3(float.Parse(posAim[0], CultureInfo.InvariantCulture), float.Parse(posAim[1], CultureInfo.InvariantCulture), float.Parse(posAim[2], CultureInfo.InvariantCulture));
                        theStep.posAim      =   posA;
                        break;
                    case Enum_CameraMoveType.PosBothMove:
                        strTmp = e.GetAttribute("Time");
                        theStep.fStepTime = float.Parse(strTmp, CultureInfo.InvariantCulture);
                        strTmp = e.GetAttribute("PosCamera");
                        string[] posCamera1 =   strTmp.Split(',');
                        Vector3 posC1       =   new Vector3(float.Parse(posCamera1[0], CultureInfo.InvariantCulture), float.Parse(posCamera1[1], CultureInfo.InvariantCulture), float.Parse(posCamera1[2], CultureInfo.InvariantCulture));
                        theStep.posCamera   =   posC1;
                        strTmp = e.GetAttribute("PosAim");
                        string[] posAim1 = strTmp.Split(',');
                        Vector3 posA1 = new Vector3(float.Parse(posAim1[0], CultureInfo.InvariantCulture), float.Parse(posAim1[1], CultureInfo.InvariantCulture), float.Parse(posAim1[2], CultureInfo.InvariantCulture));
                        theStep.posAim = posA1;
                        break;
                    case Enum_CameraMoveType.AimChange:
                        strTmp = e.GetAttribute("AimChangeType");
                        theStep.eAimChange = (Enum_AimChangeType)(int.Parse(strTmp));
                        // Only AimMyself and GuaDian read more attributes; other aim change types
                        // keep the default posAim and iAimIndex.
                        if (theStep.eAimChange == Enum_AimChangeType.AimMyself)
                        {
                            strTmp = e.GetAttribute("PosAim");
                            string[] posAim2 = strTmp.Split(',');
                            Vector3 posA2 = new Vector3(float.Parse(posAim2[0], CultureInfo.InvariantCulture), float.Parse(posAim2[1], CultureInfo.InvariantCulture), float.Parse(posAim2[2], CultureInfo.InvariantCulture));
                            theStep.posAim = posA2;
                        }
                        else if (theStep.eAimChange == Enum_AimChangeType.GuaDian)
                        {
                            strTmp = e.GetAttribute("PosAimIndex");
                            theStep.iAimIndex = int.Parse(strTmp);
                        }
                        break;
                    case Enum_CameraMoveType.CameraChange:
                        // CameraChange reads no Time, so fStepTime keeps its default.
                        strTmp = e.GetAttribute("PosCamera");
                        string[] posCamera2 = strTmp.Split(',');
                        Vector3 posC2 = new Vector3(float.Parse(posCamera2[0], CultureInfo.InvariantCulture), float.Parse(posCamera2[1], CultureInfo.InvariantCulture), float.Parse(posCamera2[2], CultureInfo.InvariantCulture));
                        theStep.posCamera = posC2;
                        break;
                    default:
                        // An unknown step type is logged and still added, with only eStepType set.
                        Debug.Log("XXSXX");
                        break;
                }
                moveSteps.Add(theStep);
            }
        }
        catch (System.Exception ex)
        {
            // Any parse error ends loading, and steps added before the failing element stay in
            // moveSteps.
            Debug.LogError(ex.ToString());
        }
    }
}
