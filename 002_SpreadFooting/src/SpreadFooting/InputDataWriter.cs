/*
 * Serializes the current state of the shared SFDocument singleton into a plain-text .sfd file, one
 * "label= value" line per setting, with the labels taken from the InputDataHeader string arrays.
 * WriteFile chooses the target path, then writes seven sections in a fixed order, each opened by
 * the next InputHeaders entry: unit abbreviations, footing geometry, design and soil parameters,
 * load combinations, per-case column loads, surcharge loads and project details. The constructor
 * must run first so the document reference is set. LoadStruct and FactorStruct are scratch holders
 * reused inside the loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Footing;
using System.IO;
namespace SpreadFooting
{
    /// <summary>
    /// Holds at most one open stream pair at a time: WriteFile creates the FileStream and
    /// StreamWriter fields and closes them in the same call, so one instance can serve later saves.
    /// </summary>
    public class InputDataWriter
    {
        /// <summary>
        /// Points at the SFDocument singleton, and every written value is read through it;
        /// WriteFile refreshes it from Instance after it has used the field to build the file name.
        /// </summary>
        private SpreadFooting.SFD.SFDocument m_SFDocument;

        private FileStream m_FileHandle;
        private StreamWriter m_StreamWriter;

        /// <summary>
        /// Scratch copies filled from the document collections in the combination and load loops;
        /// the values assigned in the constructor are overwritten before any field is read.
        /// </summary>
        private ColumnLoadsStruct LoadStruct;
        private SpreadFooting.SFD.LoadFactorStruct FactorStruct;

    /// <summary>
    /// Binds to the singleton at construction, so WriteFile can read setDefaulClicked and the
    /// project path with no further setup.
    /// </summary>
    public InputDataWriter()	
	{
        LoadStruct = new ColumnLoadsStruct();
        FactorStruct = new SpreadFooting.SFD.LoadFactorStruct();
        m_SFDocument = SpreadFooting.SFD.SFDocument.Instance;
	}

    /// <summary>
    /// Returns true once every section is written and both streams are closed; it never returns
    /// false, so failures such as a missing folder or a denied path surface as exceptions from the
    /// FileStream constructor or the writes, not through the return value.
    /// </summary>
    public bool WriteFile()
    {
        string strFileName;
        // With the set-default flag on, the file goes beside the executable as Default.sfd;
        // otherwise it is built from the project folder and name, so folder P and name N give
        // P\N.sfd, with the format string adding the .sfd extension.
        if (m_SFDocument.setDefaulClicked)
            strFileName = String.Format("{0}.sfd", System.Windows.Forms.Application.StartupPath + "\\Default");
        else
            strFileName = String.Format("{0}.sfd", m_SFDocument.m_ProjectFilePath + "\\" + m_SFDocument.m_ProjectFileName);

        m_SFDocument = SpreadFooting.SFD.SFDocument.Instance;

        // FileMode.Create truncates an existing file of the same name, so each save replaces the
        // whole earlier content instead of appending to it.
        m_FileHandle = new FileStream(strFileName, FileMode.Create, FileAccess.Write);
        m_StreamWriter = new StreamWriter(m_FileHandle);

        // Units section: ten lines, each holding an abbreviation looked up from a stored unit
        // selection, not the selection itself; length and force pairs alternate, apart from the
        // single angle entry for PhiAngle.
        m_StreamWriter.WriteLine(InputDataHeader.InputHeaders[0]);

        //Units for force and length
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[0] + "= "
            + m_SFDocument.GetUnitAbbreviationLength(m_SFDocument.m_UnitStruct.LoadsLength));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[1] + "= "
            + m_SFDocument.GetUnitAbbreviationForce(m_SFDocument.m_UnitStruct.LoadsForce));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[2] + "= "
            + m_SFDocument.GetUnitAbbreviationLength(m_SFDocument.m_UnitStruct.YieldStressLength));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[3] + "= "
            + m_SFDocument.GetUnitAbbreviationForce(m_SFDocument.m_UnitStruct.YieldStressForce));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[4] + "= "
            + m_SFDocument.GetUnitAbbreviationLength(m_SFDocument.m_UnitStruct.DensityLength));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[5] + "= "
            + m_SFDocument.GetUnitAbbreviationForce(m_SFDocument.m_UnitStruct.DensityForce));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[6] + "= "
            + m_SFDocument.GetUnitAbbreviationLength(m_SFDocument.m_UnitStruct.ThicknessLength));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[7] + "= "
            + m_SFDocument.GetUnitAbbreviationAngle(m_SFDocument.m_UnitStruct.PhiAngle));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[8] + "= "
            + m_SFDocument.GetUnitAbbreviationLength(m_SFDocument.m_UnitStruct.StressesLength));
        m_StreamWriter.WriteLine(InputDataHeader.InputUnits[9] + "= "
            + m_SFDocument.GetUnitAbbreviationForce(m_SFDocument.m_UnitStruct.StressesForce));

        // Footing geometry section: fifteen values read straight from m_FDataStruct and written in
        // their default string form, in the order of the InputFtg labels 0 to 14.
        m_StreamWriter.WriteLine(InputDataHeader.InputHeaders[1]);

        // = 1
        //Column Width X
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[0] +"= "+ m_SFDocument.m_FDataStruct.ColDimsX);
        // = 2
        //Column Depth Z-Width
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[1] + "= " + m_SFDocument.m_FDataStruct.ColDimsZ);
        // = 3
        //Column Offset X
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[2] + "= " + m_SFDocument.m_FDataStruct.ColumnOffsetX);
        // = 4
        //Column Offset Z
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[3] + "= " + m_SFDocument.m_FDataStruct.ColumnOffsetZ);
        // = 5
        //Bottom Steel Offset X
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[4] + "= " + m_SFDocument.m_FDataStruct.BotSteelOffsetX);
        // = 6
        //Bottom Steel Offset Z
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[5] + "= " + m_SFDocument.m_FDataStruct.BotSteelOffsetZ);
        // = 7
        //Top Steel Offset X
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[6] + "= " + m_SFDocument.m_FDataStruct.TopSteelOffsetX);
        // = 8
        //Top Steel Offset Z
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[7] + "= " + m_SFDocument.m_FDataStruct.TopSteelOffsetZ);
        // = 9
        //Footing Width X
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[8] + "= " + m_SFDocument.m_FDataStruct.FootingDimX);
        // = 10
        //Footing Depth Z
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[9] + "= " + m_SFDocument.m_FDataStruct.FootingDimZ);
        // = 11
        //Base Plate Width X
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[10] + "= " + m_SFDocument.m_FDataStruct.BasePlateDimX);
        // = 12
        //Base Plate Depth Z
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[11] + "= " + m_SFDocument.m_FDataStruct.BasePlateDimZ);
        // = 13
        //Vertical Soil
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[12] + "= " + m_SFDocument.m_FDataStruct.VerticalSoil);
        // = 14
        //Flexural_Soil
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[13] + "= " + m_SFDocument.m_FDataStruct.FlexuralSoil);
        // = 15
        //Minimum Allowable Footing Thickness
        m_StreamWriter.WriteLine(InputDataHeader.InputFtg[14] + "= " + m_SFDocument.m_FDataStruct.MinThick);

        // Design section: twenty-three lines drawn from five document structures (material
        // properties, column limits, design increments, safety factors and soil parameters); the
        // InputDsgn index runs 0 to 22 with no gaps, so line order matches the label array.
        m_StreamWriter.WriteLine(InputDataHeader.InputHeaders[2]);

        // = 1
        //Steel Yield Stress of Ground Plate and Bars
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[0] + "= " + m_SFDocument.m_MPropStruct.SteelFy);
        // = 2
        //Compressive Strength of Footing Concrete
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[1] + "= " + m_SFDocument.m_MPropStruct.ConcreteFc);
        // = 3
        //Density of Concrete
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[2] + "= " + m_SFDocument.m_MPropStruct.Density);
        // = 4
        //Compressive Strength of Column Concrete
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[3] + "= " + m_SFDocument.m_MPropStruct.ColumnFc);
        // = 5
        //Min Column X
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[4] + "= " + m_SFDocument.m_MaxMinStruct.MinDimX);
        // = 6
        //Min Column Z
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[5] + "= " + m_SFDocument.m_MaxMinStruct.MinDimZ);
        // = 7
        //Max Column X
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[6] + "= " + m_SFDocument.m_MaxMinStruct.MaxDimX);
        // = 8
        //Max Column Z
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[7] + "= " + m_SFDocument.m_MaxMinStruct.MaxDimZ);
        // = 9
        //Min Ratio X
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[8] + "= " + m_SFDocument.m_MaxMinStruct.MinRatioX);
        // = 10
        //Min Ratio Z
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[9] + "= " + m_SFDocument.m_MaxMinStruct.MinRatioZ);
        // = 11
        //Max Ratio X
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[10] + "= " + m_SFDocument.m_MaxMinStruct.MaxRatioX);
        // = 12
        //Max Ratio Z
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[11] + "= " + m_SFDocument.m_MaxMinStruct.MaxRatioZ);
        // = 13
        //Design Inc L
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[12] + "= " + m_SFDocument.m_DesignIncrementStruct.IncrementL);
        // = 14
        //Design Inc T
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[13] + "= " + m_SFDocument.m_DesignIncrementStruct.IncrementT);
        // = 15
        //Design Inc K
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[14] + "= " + m_SFDocument.m_DesignIncrementStruct.IncrementK);
        // = 16
        //Uplift Factor of Safety
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[15] + "= " + m_SFDocument.m_DesignStruct.FOSUplift);
        // = 17
        //Overturning Factor of Safety
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[16] + "= " + m_SFDocument.m_DesignStruct.FOSOverturning);
        // = 18
        //Sliding Factor of Safety														
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[17] + "= " + m_SFDocument.m_DesignStruct.FOSSliding);

        //Soil parameters
        // = 19
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[18] + "= " + m_SFDocument.m_SoilPStruct.SoilFriction);
        // = 20
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[19] + "= " + m_SFDocument.m_SoilPStruct.SoilDensity);
        // = 21
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[20] + "= " + m_SFDocument.m_SoilPStruct.SoilCohesion);
        // = 22
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[21] + "= " + m_SFDocument.m_SoilPStruct.FootingDepth);
        // = 23
        m_StreamWriter.WriteLine(InputDataHeader.InputDsgn[22] + "= " + m_SFDocument.m_SoilPStruct.PhiAngle);

        // Combination section: one line per entry of m_FactorArray, each using the same
        // InputCombos[0] label, so the number of combinations shows only in the number of repeated
        // lines; an empty array puts the loads header straight after this one.
        m_StreamWriter.WriteLine(InputDataHeader.InputHeaders[3]);

        int i;
        // Walks by index so combinations are written in list order, position 0 first.
        for (i = 0; i < m_SFDocument.m_FactorArray.Count; i++)
        {
            FactorStruct = m_SFDocument.m_FactorArray[i];
            m_StreamWriter.WriteLine(InputDataHeader.InputCombos[0] + "= " + FactorStruct.ComboString);
        }

        m_StreamWriter.WriteLine(InputDataHeader.InputHeaders[4]);

        int LoadCase;
        string pLine;
        // Loads section: for each load case, in the collection's enumeration order, nineteen lines
        // are written, starting with the description and ID; an empty collection writes the header
        // alone.
        foreach (KeyValuePair<int, ColumnLoadsStruct> keyandvalue in m_SFDocument.m_LoadsArray)
        {
            LoadCase = keyandvalue.Key;
            // Reads the struct again through the indexer with the same key, which gives the value
            // of the current pair.
            LoadStruct = m_SFDocument.m_LoadsArray[LoadCase];

                // = 1				
                //Load Description					
                pLine = InputDataHeader.InputLoads[0] + "= " + LoadStruct.LoadDescription;
                m_StreamWriter.WriteLine(pLine);

                // = 2
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[1] + "= " + LoadStruct.LoadId);
                // = 3
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[2] + "= " + LoadStruct.VertLd);
                // = 4
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[3] + "= " + LoadStruct.XDead);
                // = 5
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[4] + "= " + LoadStruct.ZDead);
                // = 6
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[5] + "= " + LoadStruct.VertLive);
                // = 7
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[6] + "= " + LoadStruct.XLive);
                // = 8
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[7] + "= " + LoadStruct.ZLive);
                // = 9
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[8] + "= " + LoadStruct.VertWind);
                // = 10
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[9] + "= " + LoadStruct.XWind);
                // = 11
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[10] + "= " + LoadStruct.ZWind);
                // = 12
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[11] + "= " + LoadStruct.VertRoof);
                // = 13
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[12] + "= " + LoadStruct.XRoof);
                // = 14
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[13] + "= " + LoadStruct.ZRoof);
                // = 15
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[14] + "= " + LoadStruct.VertSeismic);
                // = 16
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[15] + "= " + LoadStruct.XSeismic);
                // = 17
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[16] + "= " + LoadStruct.ZSeismic);
                // = 18
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[17] + "= " + LoadStruct.XHoriz);
                // = 19
                m_StreamWriter.WriteLine(InputDataHeader.InputLoads[18] + "= " + LoadStruct.ZHoriz);
        }

        // Surcharge section: the presence flag followed by one value for each quadrant, Quad1 to
        // Quad4.
        m_StreamWriter.WriteLine(InputDataHeader.InputHeaders[5]);

        // = 1
        m_StreamWriter.WriteLine(InputDataHeader.InputSurLoads[0] + "= " + m_SFDocument.m_SLoadsStruct.SLoadsPresent);
        // = 2
        m_StreamWriter.WriteLine(InputDataHeader.InputSurLoads[1] + "= " + m_SFDocument.m_SLoadsStruct.Quad1);
        // = 3
        m_StreamWriter.WriteLine(InputDataHeader.InputSurLoads[2] + "= " + m_SFDocument.m_SLoadsStruct.Quad2);
        // = 4
        m_StreamWriter.WriteLine(InputDataHeader.InputSurLoads[3] + "= " + m_SFDocument.m_SLoadsStruct.Quad3);
        // = 5
        m_StreamWriter.WriteLine(InputDataHeader.InputSurLoads[4] + "= " + m_SFDocument.m_SLoadsStruct.Quad4);

        // Project section: the ProjectInfo labels are used out of order (0, 6, 2, 3), and the
        // other entries are not written here; Trim strips surrounding blanks, and a null in any of
        // these four strings throws NullReferenceException.
        m_StreamWriter.WriteLine(InputDataHeader.InputHeaders[6]);

        //job
        m_StreamWriter.WriteLine(InputDataHeader.ProjectInfo[0] + "= " + m_SFDocument.m_JobStruct.Job.Trim());
        //foundation name
        m_StreamWriter.WriteLine(InputDataHeader.ProjectInfo[6] + "= " + m_SFDocument.m_JobStruct.FootingID.Trim());
        //job design
        m_StreamWriter.WriteLine(InputDataHeader.ProjectInfo[2] + "= " + m_SFDocument.m_JobStruct.DesignedBy.Trim());
        //file name
        m_StreamWriter.WriteLine(InputDataHeader.ProjectInfo[3] + "= " + m_SFDocument.m_ProjectFileName.Trim());

        // Closing the writer flushes its buffered text into the file, and without it the last
        // lines could be lost. The writer also closes the FileStream it wraps, so the following
        // Close on the handle has nothing left to release.
        m_StreamWriter.Close();
        m_FileHandle.Close();

        return true;
    }
    }
}
