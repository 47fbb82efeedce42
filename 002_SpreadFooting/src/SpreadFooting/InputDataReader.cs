/*
 * Loads a saved footing project from its .sfd text file into the shared SFDocument singleton.
 * ReadFile scans the file line by line. A line containing "**" that matches a section header
 * switches the active group. Every other line is split by GetEqString into a key and a value,
 * which the active group compares against its key table and stores in the document. A load spans
 * several lines, so it is assembled in LoadStruct until its last field arrives. Each combination
 * line is turned into numeric factors by GetFactorsFromString and StripNextFactor, and unit names
 * are mapped to Unit codes by getUnitValue.
 */
using System;
using System.Linq;
using System.IO;
using Footing;
using SpreadFooting.SFD;
 
namespace SpreadFooting
{
	/// <summary>
	/// Reader state lives in fields, so ReadFile, GetFactorsFromString and StripNextFactor share
	/// the current file and the item being built.
	/// </summary>
	public class InputDataReader
	{
		#region Member Vars
		SFDocument					m_SFDocument;
		private FileStream			m_FileHandle;
		private System.IO.StreamReader m_streamReader;
		/// <summary>
		/// Load being assembled across lines. It is replaced on each description line and added to
		/// the document on the ZHoriz line.
		/// </summary>
		private Footing.ColumnLoadsStruct LoadStruct;
		/// <summary>
		/// Combination being parsed. GetFactorsFromString reads its ComboString and writes the
		/// factors back into it, so it must be set first.
		/// </summary>
		private LoadFactorStruct	FactorStruct;
		#endregion

		#region Construction / Destruction
		public InputDataReader()
		{
			m_SFDocument = SpreadFooting.SFD.SFDocument.Instance;
		}
        #endregion

        #region Methods
        /// <summary>
        /// Returns false only when a non-Default project file is missing. Returns true once the
        /// whole file has been read; a value that fails to convert throws out of this method
        /// instead of returning false.
        /// </summary>
        public bool ReadFile()
		{
			string	buffer;
			string jobBuf;
			int		readflag = -1;
			// The full path is the project folder, a backslash, then the project name with ".sfd"
			// appended.
			string savebuffer = string.Format("{0}.sfd", m_SFDocument.m_ProjectFilePath + "\\" + m_SFDocument.m_ProjectFileName);
			// For a project named "Default" (any case), a missing file is created empty, so the
			// read below finds no lines and leaves the document as it was.
			if ( string.Compare(m_SFDocument.m_ProjectFileName,"Default", true)	==	0)
			{
				if (!File.Exists(savebuffer ) )
				{
					m_FileHandle = new FileStream(savebuffer, FileMode.Create);
					m_FileHandle.Close();
				}
			}
			else
			{
				if (!File.Exists(savebuffer ) )
				{
					return false;
				}
			}
			// The file is opened read-only; the stream and reader are kept in fields so the
			// finally block can close them.
			m_FileHandle = new FileStream(savebuffer, FileMode.Open, FileAccess.Read);
			
			m_streamReader = new StreamReader(m_FileHandle);

			try{
			while( (buffer = m_streamReader.ReadLine()) != null)
			{
				// Only lines containing "**" are header candidates. A "**" line matching no header
				// leaves readflag unchanged, so the current group continues.
				if ( buffer.Contains("**")   )
				{
					
					// Headers must equal the whole line apart from letter case. Leading or
					// trailing spaces in the file stop a match.
					if ( string.Compare(buffer,InputDataHeader.InputHeaders[0], true)	==	0)
					{
						readflag = Global.UNITS_GROUP;
						
						
					}	// end if " *UNITSI " == buffer
					else if ( string.Compare(buffer,InputDataHeader.InputHeaders[1], true)	==	0)
					{
						readflag = Global.FOOTING_DATA_GROUP;
					}	// end if
					else if ( string.Compare(buffer,InputDataHeader.InputHeaders[2], true)	==	0)
					{
						readflag = Global.DESIGN_CRITERIA_GROUP;
					}	// end if
					else if ( string.Compare(buffer,InputDataHeader.InputHeaders[3], true)	==	0)
					{
						readflag = Global.COMBINATIONS_GROUP;
					}	// end if
					else if ( string.Compare(buffer,InputDataHeader.InputHeaders[4], true)	==	0)
					{
						readflag = Global.LOADS_GROUP;
					}	// end if
					else if ( string.Compare(buffer,InputDataHeader.InputHeaders[5], true)	==	0)
					{
						readflag = Global.SURLOADS_GROUP;
					}	// end if
					else if ( string.Compare(buffer,InputDataHeader.InputHeaders[6], true)	==	0)
					{
						readflag = Global.JOB_INFO_GROUP;
					}
					else
					{	// not a header
					}
				}
				else
				{
					// GetEqString rewrites buffer to the text before '=' and returns the text
					// after it. Blank lines, '#' lines and lines without '=' are skipped.
					if ( (jobBuf = GetEqString( ref buffer)) == null)
					{
						continue;
					}

					// readflag starts at -1, which matches no case, so key lines before the first
					// recognised header are ignored.
					switch( readflag)
					{
						case Global.UNITS_GROUP: // "*UnitsI "
							
							if ( string.Compare( buffer, InputDataHeader.InputUnits[0], true) == 0 )
							{// LoadsLength
								m_SFDocument.m_UnitStruct.LoadsLength = m_SFDocument.GetUnitIntegerLength( jobBuf );
                                // Each unit line is stored twice: as the document's unit integer
                                // from the untrimmed value, and as a Unit code in Com.units from
                                // the trimmed value.
                                m_SFDocument.Com.units[0] = this.getUnitValue(jobBuf.Trim());
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputUnits[1], true) == 0 )
							{// LoadsForce
								m_SFDocument.m_UnitStruct.LoadsForce = m_SFDocument.GetUnitIntegerForce( jobBuf );
                                m_SFDocument.Com.units[1] = this.getUnitValue(jobBuf.Trim());
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputUnits[2], true) == 0 )
							{// YieldStressLength
								m_SFDocument.m_UnitStruct.YieldStressLength = m_SFDocument.GetUnitIntegerLength( jobBuf );
                                m_SFDocument.Com.units[2] = this.getUnitValue(jobBuf.Trim());
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputUnits[3], true) == 0 )
							{// YieldStressForce
								m_SFDocument.m_UnitStruct.YieldStressForce = m_SFDocument.GetUnitIntegerForce( jobBuf );
                                m_SFDocument.Com.units[3] = this.getUnitValue(jobBuf.Trim());
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputUnits[4], true) == 0 )
							{// UnitDensityDims
								m_SFDocument.m_UnitStruct.DensityLength = m_SFDocument.GetUnitIntegerLength( jobBuf );
                                m_SFDocument.Com.units[4] = this.getUnitValue(jobBuf.Trim());
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputUnits[5], true) == 0 )
							{// UnitDensityForce
								m_SFDocument.m_UnitStruct.DensityForce = m_SFDocument.GetUnitIntegerForce( jobBuf );
                                m_SFDocument.Com.units[5] = this.getUnitValue(jobBuf.Trim());
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputUnits[6], true) == 0 )
							{// UnitThicknessdims
								m_SFDocument.m_UnitStruct.ThicknessLength = m_SFDocument.GetUnitIntegerLength( jobBuf );
                                // The Com.units slots do not follow the key order: thickness goes
                                // to slot 8, phi angle to 9, stress length to 6 and stress force
                                // to 7.
                                m_SFDocument.Com.units[8] = this.getUnitValue(jobBuf.Trim());
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputUnits[7], true) == 0 )
							{// UnitPhiAngle
								m_SFDocument.m_UnitStruct.PhiAngle = m_SFDocument.GetUnitIntegerAngle( jobBuf );
                                m_SFDocument.Com.units[9] = this.getUnitValue(jobBuf.Trim());
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputUnits[8], true) == 0 )
							{// UnitStressLength
								m_SFDocument.m_UnitStruct.StressesLength = m_SFDocument.GetUnitIntegerLength( jobBuf );
                                m_SFDocument.Com.units[6] = this.getUnitValue(jobBuf.Trim());
								continue;
							}
							if ( string.Compare( buffer, InputDataHeader.InputUnits[9], true) == 0 )
							{// UnitStressForce
								m_SFDocument.m_UnitStruct.StressesForce = m_SFDocument.GetUnitIntegerForce( jobBuf );
                                m_SFDocument.Com.units[7] = this.getUnitValue(jobBuf.Trim());
								continue;
							}
						// A key matching none of the unit entries falls through to break and is
						// ignored; the same holds in every group below.
						break;

						case Global.FOOTING_DATA_GROUP: //	footing parameters	
							if ( string.Compare( buffer, InputDataHeader.InputFtg[0], true) == 0 )
							{	// column dims x
								m_SFDocument.m_FDataStruct.ColDimsX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[1], true) == 0 )
							{	// column dims z
								m_SFDocument.m_FDataStruct.ColDimsZ = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputFtg[2], true) == 0 )
							{	// c1 dim
								m_SFDocument.m_FDataStruct.ColumnOffsetX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[3], true) == 0 )
							{	// c2 dim
								m_SFDocument.m_FDataStruct.ColumnOffsetZ = Convert.ToDouble( jobBuf);
								continue;
							}


							if ( string.Compare( buffer, InputDataHeader.InputFtg[4], true) == 0 )
							{	// bot steel off x
								m_SFDocument.m_FDataStruct.BotSteelOffsetX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[5], true) == 0 )
							{	// bot steel off z
								m_SFDocument.m_FDataStruct.BotSteelOffsetZ = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[6], true) == 0 )
							{	// top steel off x
								m_SFDocument.m_FDataStruct.TopSteelOffsetX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[7], true) == 0 )
							{	// top steel off z
								m_SFDocument.m_FDataStruct.TopSteelOffsetZ = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[8], true) == 0 )
							{	// footing dim x
								m_SFDocument.m_FDataStruct.FootingDimX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[9], true) == 0 )
							{	// footing dim z
								m_SFDocument.m_FDataStruct.FootingDimZ = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputFtg[10], true) == 0 )
							{	// base plate dim x
								m_SFDocument.m_FDataStruct.BasePlateDimX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[11], true) == 0 )
							{	// base plate dim z
								m_SFDocument.m_FDataStruct.BasePlateDimZ = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[12], true) == 0 )
							{	// vert soil capacity
								m_SFDocument.m_FDataStruct.VerticalSoil = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputFtg[13], true) == 0 )
							{	// flex soil capacity
								m_SFDocument.m_FDataStruct.FlexuralSoil = Convert.ToDouble( jobBuf);
								continue;
							}
							if ( string.Compare( buffer, InputDataHeader.InputFtg[14], true) == 0 )
							{	// min thickness
								m_SFDocument.m_FDataStruct.MinThick = Convert.ToDouble( jobBuf);
								continue;
							}
						break;
						case Global.DESIGN_CRITERIA_GROUP:	
							// This group fills several document structures: material properties,
							// size and ratio limits, design increments, safety factors and soil
							// properties.
							if ( string.Compare( buffer, InputDataHeader.InputDsgn[0], true) == 0 )
							{	// steel fy
								m_SFDocument.m_MPropStruct.SteelFy = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[1], true) == 0 )
							{	// concrete fc
								m_SFDocument.m_MPropStruct.ConcreteFc = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[2], true) == 0 )
							{	// density
								m_SFDocument.m_MPropStruct.Density = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[3], true) == 0 )
							{	// column fc
								m_SFDocument.m_MPropStruct.ColumnFc = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[4], true) == 0 )
							{	// min dim x
								m_SFDocument.m_MaxMinStruct.MinDimX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[5], true) == 0 )
							{	// min dim z
								m_SFDocument.m_MaxMinStruct.MinDimZ = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[6], true) == 0 )
							{	// max dim x
								m_SFDocument.m_MaxMinStruct.MaxDimX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[7], true) == 0 )
							{	// max dim z
								m_SFDocument.m_MaxMinStruct.MaxDimZ = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[8], true) == 0 )
							{	// min ratio x
								m_SFDocument.m_MaxMinStruct.MinRatioX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[9], true) == 0 )
							{	// min ratio z
								m_SFDocument.m_MaxMinStruct.MinRatioZ = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[10], true) == 0 )
							{	// max ratio x
								m_SFDocument.m_MaxMinStruct.MaxRatioX = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[11], true) == 0 )
							{	// max ratio z
								m_SFDocument.m_MaxMinStruct.MaxRatioZ = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[12], true) == 0 )
							{	// increment L
								m_SFDocument.m_DesignIncrementStruct.IncrementL = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[13], true) == 0 )
							{	// increment T
								m_SFDocument.m_DesignIncrementStruct.IncrementT = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[14], true) == 0 )
							{	// increment K
								m_SFDocument.m_DesignIncrementStruct.IncrementK = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[15], true) == 0 )
							{	// FOS uplift
								m_SFDocument.m_DesignStruct.FOSUplift = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[16], true) == 0 )
							{	// FOS overturning
								m_SFDocument.m_DesignStruct.FOSOverturning = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[17], true) == 0 )
							{	// FOS sliding
								m_SFDocument.m_DesignStruct.FOSSliding = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[18], true) == 0 )
							{	// soil friction
								m_SFDocument.m_SoilPStruct.SoilFriction = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[19], true) == 0 )
							{	// soil density
								m_SFDocument.m_SoilPStruct.SoilDensity = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[20], true) == 0 )
							{	// soil cohesion
								m_SFDocument.m_SoilPStruct.SoilCohesion = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[21], true) == 0 )
							{	// footing depth
								m_SFDocument.m_SoilPStruct.FootingDepth = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputDsgn[22], true) == 0 )
							{	// phi angle
								m_SFDocument.m_SoilPStruct.PhiAngle = Convert.ToDouble( jobBuf);
								continue;
							}
						break;
						case Global.COMBINATIONS_GROUP:	//combos
							if ( string.Compare( buffer, InputDataHeader.InputCombos[0], true) == 0 )
							{	// Combo
								// Each Combo line becomes a complete combination.
								// GetFactorsFromString fills its factors from the trimmed text
								// before it is appended to m_FactorArray.
								FactorStruct = new LoadFactorStruct();
								FactorStruct.ComboString = jobBuf.Trim();
								GetFactorsFromString();
								m_SFDocument.m_FactorArray.Add(FactorStruct);
								continue;
							}
							break;
						case Global.LOADS_GROUP:	// Load Data
							if ( string.Compare( buffer, InputDataHeader.InputLoads[0], true) == 0)
							{	// LoadDescription
								// The description line starts a new load, so it must come before
								// that load's other fields. Fields that arrive earlier land in the
								// previous load.
								LoadStruct = new ColumnLoadsStruct();
								LoadStruct.LoadDescription = jobBuf.Trim();
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[1], true) == 0)
							{	// LoadId
								// Convert.ToInt32 needs a whole number here; a fractional or empty
								// value throws.
								LoadStruct.LoadId = Convert.ToInt32( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[2], true) == 0)
							{	// VertLd
								LoadStruct.VertLd = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[3], true) == 0)
							{	// XDead
								LoadStruct.XDead = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[4], true) == 0)
							{	// ZDead
								LoadStruct.ZDead = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[5], true) == 0)
							{	// VertLive
								LoadStruct.VertLive = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[6], true) == 0)
							{	// XLive
								LoadStruct.XLive = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[7], true) == 0)
							{	// ZLive
								LoadStruct.ZLive = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[8], true) == 0)
							{	// VertWind
								LoadStruct.VertWind = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[9], true) == 0)
							{	// XWind
								LoadStruct.XWind = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputLoads[10], true) == 0)
							{	// ZWind
								LoadStruct.ZWind = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputLoads[11], true) == 0)
							{	// VertRoof
								LoadStruct.VertRoof = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputLoads[12], true) == 0)
							{	// XRoof
								LoadStruct.XRoof = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputLoads[13], true) == 0)
							{	// ZRoof
								LoadStruct.ZRoof = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[14], true) == 0)
							{	// VertSeismic
								LoadStruct.VertSeismic = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[15], true) == 0)
							{	// XSeismic
								LoadStruct.XSeismic = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[16], true) == 0)
							{	// ZSeismic
								LoadStruct.ZSeismic = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputLoads[17], true) == 0)
							{	// XHoriz
								LoadStruct.XHoriz = Convert.ToDouble( jobBuf);
								continue;
							}

							if ( string.Compare( buffer, InputDataHeader.InputLoads[18], true) == 0)
							{	// ZHoriz
								LoadStruct.ZHoriz = Convert.ToDouble( jobBuf);
								// ZHoriz is the last field of a load and the only point where the
								// load enters m_LoadsArray, keyed by LoadId. A load whose ZHoriz
								// line is missing is never added.
								m_SFDocument.m_LoadsArray.Add( LoadStruct.LoadId, LoadStruct);
								continue;
							}
						break;
						case Global.SURLOADS_GROUP:
							if ( string.Compare( buffer, InputDataHeader.InputSurLoads[0], true) == 0)
							{	// SLoadsPresent
								// SLoadsPresent is read as a 16-bit integer, not a double like the
								// quadrant values.
								m_SFDocument.m_SLoadsStruct.SLoadsPresent = Convert.ToInt16( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputSurLoads[1], true) == 0)
							{	// SLoadQuad1
								m_SFDocument.m_SLoadsStruct.Quad1 = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputSurLoads[2], true) == 0)
							{	// SLoadQuad2
								m_SFDocument.m_SLoadsStruct.Quad2 = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputSurLoads[3], true) == 0)
							{	// SLoadQuad3
								m_SFDocument.m_SLoadsStruct.Quad3 = Convert.ToDouble( jobBuf);
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.InputSurLoads[4], true) == 0)
							{	// SLoadQuad4
								m_SFDocument.m_SLoadsStruct.Quad4 = Convert.ToDouble( jobBuf);
								continue;
							}
						break;

						case Global.JOB_INFO_GROUP:
							if ( string.Compare( buffer, InputDataHeader.ProjectInfo[0], true) == 0)
							{	// Job
								m_SFDocument.m_JobStruct.Job = jobBuf.Trim();
								continue;
							}
							
							// Two different keys, ProjectInfo[1] and ProjectInfo[6], both set
							// FootingID; the later line in the file wins.
							if ( string.Compare( buffer, InputDataHeader.ProjectInfo[1], true) == 0 || string.Compare(buffer, InputDataHeader.ProjectInfo[6], true ) == 0)
							{	// FootingID
								m_SFDocument.m_JobStruct.FootingID = jobBuf.Trim();
								continue;
							}
							
							if ( string.Compare( buffer, InputDataHeader.ProjectInfo[2], true) == 0)
							{	// DesignedBy
								m_SFDocument.m_JobStruct.DesignedBy = jobBuf.Trim();
								continue;
							}
							if ( string.Compare( buffer, InputDataHeader.ProjectInfo[3], true) == 0)
							{	// Filename
								// The stored filename always comes from the current project name;
								// the value written in the file is not used.
								m_SFDocument.m_JobStruct.Filename = m_SFDocument.m_ProjectFileName.Trim();
								continue;
							}
							break;
						}	// end switch
					}	// end if
				}	// end while

				
				
				m_streamReader.Close();
				m_FileHandle.Close();
			}//end try
			finally
			{
				// The finally block closes both streams even when a conversion throws partway
				// through the file.
				m_streamReader.Close();
				m_FileHandle.Close();
			}
			// return good news
			return true;
		}	// end function

		/// <summary>
		/// Splits "key=value" at '='. The key replaces buffer untrimmed, so a space before '='
		/// becomes part of the key that the tables must match. Any text after a second '=' is
		/// dropped.
		/// </summary>
		private string GetEqString( ref string buffer)
		{
			// Only a '#' in the first column marks a comment; an indented '#' line is parsed like
			// data.
			if ( buffer.Length == 0 || buffer[0]	==	'#' )	// empty or comment line
				return null;

			string[] temp = buffer.Split('=');
			if ( temp.Length < 2 )	// no '=' on this line
				return null;
			
			buffer = temp[0];
			return temp[ 1];

		}	// end function
		/// <summary>
		/// Each call consumes the text up to and just past its letter. The terms must therefore
		/// appear in D, L, W, E, R order. For example, "1.2D + 1.6L" gives Dead 1.2, Live 1.6 and 0
		/// for the rest.
		/// </summary>
		private void GetFactorsFromString()
		{
			string Equation = FactorStruct.ComboString;
			Equation = Equation.Trim();
			FactorStruct.Dead = StripNextFactor( ref Equation, "D");
			FactorStruct.Live = StripNextFactor( ref Equation, "L");
			FactorStruct.Wind = StripNextFactor( ref Equation, "W");
			FactorStruct.Seismic = StripNextFactor( ref Equation, "E");
			FactorStruct.Roof = StripNextFactor( ref Equation, "R");
		}

		/// <summary>
		/// Returns the signed coefficient written before Abbrev and cuts Equation to start two
		/// characters after the letter. A missing letter returns 0 and leaves Equation unchanged.
		/// For example, "- 1.0W" with "W" strips '-' and the space, reads "1.0" and returns -1.0.
		/// </summary>
		private double StripNextFactor( ref string Equation, string Abbrev)
		{
			string sign = "";
			double value = 0;
			int	neg = 0;
			int index = 0;

			// Find the index to the variable ("D")
			index = Equation.IndexOf( Abbrev);
			if ( index < 0)
			{ 
				// Variable not found in Equation, preset to 0
				return value;
			}

			// A letter found past position 0 has a coefficient, a sign, or both in front of it.
			if ( index > 0)
			{
				// The variable is not the first item in the equation.  May be a 
				// multiplier, or there may be a plus or minus sign in front of it.
				// if first character is a '-' or a '+', strip it off and save
				// in sign

				sign = Equation.Substring(0,1);
				// The leading sign is removed and index is moved back by one, so index still
				// points at the letter.
				if ( string.Compare(sign,"-",true) == 0)
				{
					neg = 1;
					Equation = Equation.Substring( 1);
					index--;
				}
				else if ( string.Compare(sign,"+",true)	==	0)
				{
					neg=0;
					Equation = Equation.Substring( 1);
					index--;
				}
				// Data now start at the first character
				if ( neg == 1)
				{
					// For a negative term written as "- 1.2D", the single space after the minus is
					// removed too.
					sign = Equation.Substring(0,1);
					if ( string.Compare(sign," ",true) == 0)
					{
						Equation = Equation.Substring( 1);
						index--;
					}
					sign = Equation.Substring(0,index);

				}	/* Are there spaces in front of number ( e.g. '- 1.2*D') */
				else
				{
					sign = Equation.Substring(0,index);
				}

				// A bare letter after a sign, such as "+ L", has an empty coefficient and counts
				// as 1.
				if ( sign.Trim().Length == 0)
				sign = "1";

				// Skipping index + 2 removes the letter and the following space, so "1.2D + 1.6L"
				// becomes "+ 1.6L". A string that ends at the letter is left unchanged.
				if ( Equation.Length > ( index +2))	// short equations might not have extra chars
				{
					Equation = Equation.Substring( index + 2);
				}

				// strip the rest of it
				if ( neg == 1)
					value = -Convert.ToDouble( sign);
				else
					value = Convert.ToDouble( sign);
			}
			else if ( index == 0)
			{
				// A letter at the very start, as in "D + L", has an implied coefficient of 1.
				value = 1;
				if ( Equation.Length > ( index + 2))	// short equations might not have extra chars
				{
					Equation = Equation.Substring( index + 2);
				}
			}
			else
				value = 0;
			return value;
		}

		/// <summary>
		/// Maps a unit name to its Unit code as a short; the match is exact and case-sensitive.
		/// </summary>
		private short getUnitValue(string str)
        {
            switch (str)
            {
                case "In":
                    return (short)Unit.UnitIN;
                case "Ft":
                    return (short)Unit.UnitFT;
                case "mm":
                    return (short)Unit.UnitMM;
                case "cm":
                    return (short)Unit.UnitCM;
                case "m":
                    return (short)Unit.UnitM;
                case "Lb":
                    return (short)Unit.UnitLB;
                case "K":
                    return (short)Unit.UnitK;
                case "T":
                    return (short)Unit.UnitT;
                case "kgf":
                    return (short)Unit.UnitKGF;
                case "N":
                    return (short)Unit.UnitN;
                case "kN":
                    return (short)Unit.UnitKN;
                case "MT":
                    return (short)Unit.UnitMT;
                case "Rad":
                    return (short)Unit.UnitRAD;
                case "Deg":
                    return (short)Unit.UnitDEG;
                case "F":
                    return (short)Unit.UnitF;
                case "C":
                    return (short)Unit.UnitC;
                case "mph":
                    return (short)Unit.UnitMPH;
                case "kph":
                    return (short)Unit.UnitKPH;
                case "Yds":
                    return (short)Unit.UnitYDS;
                case "MN":
                    return (short)Unit.UnitMN;

                // Any unrecognised name, including one with different letter case, returns -9.
                default: return -9;
            }
        }
		#endregion
	}
}
