using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The report filter builder of frmReportFilterForm. Only the members its callers use so far;
	/// its job is the console reports issue's.
	/// </summary>
	public class ctlSelectFormula : System.Windows.Forms.UserControl
	{
		public event EventHandler Save;
		public event SaveFilterEventHandler SaveFilter;
		public event DeleteFilterEventHandler DeleteFilter;

		public bool IsSavedReport;
		public DataSet DataSet;
		public SortedList FilterList;
		public ArrayList ColumnNames;
		public ArrayList TableNames;
		public CFilterCondition RootCondition;
		public string SqlString = "";
		public string SQLDbString = "";

		public void SetFilterControls(bool enable)
		{
			throw new NotImplementedException("ctlSelectFormula.SetFilterControls");
		}

		public void disableControls()
		{
			throw new NotImplementedException("ctlSelectFormula.disableControls");
		}

		public void CreateLeaf()
		{
			throw new NotImplementedException("ctlSelectFormula.CreateLeaf");
		}

		public void MakeANewTree(CFilterCondition root)
		{
			throw new NotImplementedException("ctlSelectFormula.MakeANewTree");
		}

		public void MakeSqlStringA()
		{
			throw new NotImplementedException("ctlSelectFormula.MakeSqlStringA");
		}

		public void MakeSimpleStringA()
		{
			throw new NotImplementedException("ctlSelectFormula.MakeSimpleStringA");
		}

		public void SaveData()
		{
			throw new NotImplementedException("ctlSelectFormula.SaveData");
		}
	}
}
