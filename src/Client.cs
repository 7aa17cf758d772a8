/*
 * Writes the layout and input settings of a WinForms form's controls to configuration tables
 * through Clientlib, and reads them back to caption, rescale and permission-filter a form at run
 * time. It also opens selection pop-ups, and it forwards a few calls to Clientlib. On the save
 * path, one DataTable keyed by lowercased control name is fetched per form and passed down a
 * depth-first walk of the control tree; each control's row is inserted or updated and pushed at
 * once with GetChanges. On the load path, the same table and an optional rights table go down a
 * matching walk. The OpenWin overloads parse a SELECT's column list, check it against titles and
 * widths, and then show a dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ObdaLin.Framework;
using ObdaLin.ClientLibrary;

namespace ObdaLin.Controls
{
	#region 客户端通讯
	public class Client
	{	
		public Client()
		{
		}

		#region 读取表单控件配置信息表
		/// <summary>
		/// Updates the grid column settings of one grid from the InputTextBox controls placed
		/// directly in dch; textboxes nested deeper inside dch are not visited. Each textbox maps
		/// to the row whose map_name equals its DataColumnName, not its control name.
		/// </summary>
		public static void WriteFormControls(Type objType,Form objForm,DataContainer dch,InputDataGrid dg)
		{
			// prog_no is the lowercased name of the assembly that defines objType, so every form
			// in that assembly shares one prog_no.
			string prog_no = objType.Assembly.GetName().Name.ToString().ToLower();
			string form_no = objForm.Name.ToLower();
			string obj_no = dg.Name.ToLower();
			ExchTable et = Clientlib.GetDataFormGridControls(form_no,obj_no);
			DataTable dt = et.DataTable;
			// Rows.Find needs a primary key, and keying on map_name makes a second textbox bound
			// to the same column update the first one's row.
			dt.PrimaryKey = new DataColumn[] {dt.Columns["map_name"]};

			foreach(Control item in dch.Controls)
			{
				InputTextBox txt = item as InputTextBox;
				if(txt!=null)
				{
					string map_name = txt.DataColumnName;   //列名

					DataRow dtrow = dt.Rows.Find(map_name);
					if(dtrow ==null)
					{
						// width, enable and COL_INDEX are set only when the row is created, so a
						// later run does not overwrite values edited in the table.
						DataRow row = ValidateUtil.DataRowNewDefault(dt);

						row["prog_no"]=prog_no;
						row["form_no"]=form_no;
						row["obj_no"]=obj_no;
						row["MAP_NAME"]=map_name;
						row["lanauage"]="cn"; 
						row["caption"]=txt.DataCaption;						
						row["width"]=txt.Width;
						row["enable"]="Y";
						row["COL_INDEX"]=txt.TabIndex;
						row["CMDBTN"]="N";

						row["BLANK"]=(txt.DataAllowBlank?"Y":"N");
						row["DATATYPE"]=txt.DataType;
						row["KEYINTYPE"]=txt.DataKeyInType;
						row["DSP_NAME"]=txt.DisplayColumnName;
						row["WINSOURCE"]=txt.WinSelectSource;
						row["WINTITLE"]=txt.WinTitle;
						row["WINWIDTH"]=txt.WinColumnWidth;
						row["WINLIST"]=" ";
						row["WINKEY"]=txt.WinOrderKey;
						row["DATADEF"]=txt.DataDefault;
						row["SELECTMODE"]=txt.SelectMode;
						
						dt.Rows.Add(row);
					}
					else
					{
						dtrow["caption"]=txt.DataCaption;
						dtrow["CMDBTN"]="N";
					
						dtrow["BLANK"]=(txt.DataAllowBlank?"Y":"N");
						dtrow["DATATYPE"]=txt.DataType;
						dtrow["KEYINTYPE"]=txt.DataKeyInType;
						dtrow["DSP_NAME"]=txt.DisplayColumnName;
						dtrow["WINSOURCE"]=txt.WinSelectSource;
						dtrow["WINTITLE"]=txt.WinTitle;
						dtrow["WINWIDTH"]=txt.WinColumnWidth;
						dtrow["WINLIST"]=" ";
						dtrow["WINKEY"]=txt.WinOrderKey;
						dtrow["DATADEF"]=txt.DataDefault;
						dtrow["SELECTMODE"]=txt.SelectMode;

					}
					//保存将改变的记录
					if(Clientlib.SaveDataSYS03D1(dt.GetChanges()))
					{
						// Changes are accepted only when the save succeeds; otherwise they stay
						// pending and are sent again with the next textbox's GetChanges.
						dt.AcceptChanges();
					}
				}
			}
		}
		#endregion

		#region 保存窗口的配置信息
		/// <summary>
		/// 保存窗体配置
		/// </summary>
		public static void WriteFormControls(Type objType,Form objForm)
		{
			// Saves the form and every control beneath it, then rebuilds the default role
			// permissions for the whole program.
			string prog_no = objType.Assembly.GetName().Name.ToString().ToLower();
			string form_no = objForm.Name.ToLower();
			
			ExchTable et = Clientlib.GetDataFormControls(form_no);
			DataTable dt = et.DataTable;
			// The form, its tab pages, containers, grids and textboxes all share this obj_no key,
			// so two controls whose names match after lowercasing share one row.
			dt.PrimaryKey = new DataColumn[] {dt.Columns["obj_no"]};

			// The form's own row gets obj_bo = prog_no and type "fm"; its children then get the
			// form's lowercased name as obj_bo in WriteControls.
			SaveControls(prog_no,form_no,objForm,dt,prog_no,"fm");
			WriteControls(prog_no,form_no,objForm,dt);

			// Doubling single quotes keeps prog_no inside the SQL string literals below.
			string safeProgNo = prog_no.Replace("'","''");
			// Deletes every permission row of the program, for all roles and forms, not just the
			// form being saved.
			string strsql="delete messys06d1 where prog_no='"+safeProgNo+"'";
			Clientlib.ExecuteNonQuery(strsql);
			// Recreates one ROLE01 row with every flag "Y" for each fm, pg and dc row of the
			// program, reusing its guid. Grid (dg) and textbox (tb) rows get no permission row.
			strsql= " insert into messys06d1(guid,role_no,prog_no,form_no,obj_no,is_browse,is_add,is_del,is_edit,is_sure,is_right,is_print,is_field) "
				  + "select guid,'ROLE01',prog_no,form_no,obj_no,'Y','Y','Y','Y','Y','Y','Y','Y'  "
				  + " FROM messys03h  where prog_no='"+safeProgNo+"'  and obj_ty in ('fm','pg','dc')";
			Clientlib.ExecuteNonQuery(strsql);
		}

		/// <summary>
		/// Inserts or updates the row for one control and saves it at once; a null dt does nothing.
		/// A guid is created only on insert, so an existing row keeps the guid that its messys06d1
		/// permission rows copy.
		/// </summary>
		private static void SaveControls(string prog_no,string form_no,Control iControl,DataTable dt,string obj_bo, string obj_ty)
		{
			if (dt!=null)
			{
				string obj_no = iControl.Name.ToLower();
				DataRow dtrow = dt.Rows.Find(obj_no);
				if(dtrow ==null)
				{
					DataRow row = ValidateUtil.DataRowNewDefault(dt);
				
					row["guid"] = System.Guid.NewGuid().ToString().Trim();
					row["prog_no"]=prog_no;
					row["form_no"]=form_no;
					row["obj_no"]=obj_no;
					row["obj_bo"]=obj_bo;
					row["obj_ty"]=obj_ty;
					row["lanauage"]="cn"; 
					row["caption"]=iControl.Text;						
					row["width"]=iControl.Width;
					row["heigth"]=iControl.Height;
					row["x"]=iControl.Left;
					row["y"]=iControl.Top;
					row["tabindex"]=iControl.TabIndex;
						
					dt.Rows.Add(row);
				}
				else
				{
					dtrow["prog_no"]=prog_no;
					dtrow["form_no"]=form_no;					
					dtrow["obj_bo"]=obj_bo;
					dtrow["obj_ty"]=obj_ty;

					dtrow["lanauage"]="cn";
					dtrow["caption"]=iControl.Text;
					dtrow["width"]=iControl.Width;
					dtrow["heigth"]=iControl.Height;
					dtrow["x"]=iControl.Left;
					dtrow["y"]=iControl.Top;
					dtrow["tabindex"]=iControl.TabIndex;
				}				
				//保存将改变的记录
				if(Clientlib.SaveDataSYS03H(dt.GetChanges()))
				{
					dt.AcceptChanges();
				}
			}
		}

		/// <summary>
		/// Walks iControl's children depth first. obj_bo is the lowercased name of the control
		/// being walked, so children of an unsaved container such as a Panel record that Panel's
		/// name as their parent.
		/// </summary>
		private static void WriteControls(string prog_no,string form_no,Control iControl,DataTable dt)
		{
			//遍历集合元素
			string obj_bo = iControl.Name.ToLower();
			foreach(Control item in iControl.Controls)
			{
				// Branch order matters: only the first type that matches applies. Forms, tab pages
				// and data containers are saved and then walked.
				if(item is Form)
				{
					SaveControls(prog_no,form_no,item,dt,obj_bo,"fm");
					WriteControls(prog_no,form_no,item,dt);
				}
				else if(item is TabPage)
				{
					// A tab page records form_no, not its parent's name, as its obj_bo.
					SaveControls(prog_no,form_no,item,dt,form_no,"pg");
					WriteControls(prog_no,form_no,item,dt);
				}
				else if(item is DataContainer)
				{
					SaveControls(prog_no,form_no,item,dt,obj_bo,"dc");
					WriteControls(prog_no,form_no,item,dt);
				}
				else if(item is InputDataGrid)
				{
					// A grid is saved as "dg" but not walked; its columns are kept by the grid
					// overload of WriteFormControls.
					SaveControls(prog_no,form_no,item,dt,obj_bo,"dg");
				}
				else if(item is InputTextBox)
				{
					// Textbox rows carry the DataContainer-style input settings as well as
					// geometry; the enum settings are stored as Int32.
					if (dt!=null)
					{
						InputTextBox txt =(InputTextBox)item;
						string obj_no = txt.Name.ToLower();
						DataRow dtrow = dt.Rows.Find(obj_no);
						if(dtrow ==null)
						{
							DataRow row = ValidateUtil.DataRowNewDefault(dt);
				
							row["prog_no"]=prog_no;
							row["form_no"]=form_no;
							row["obj_no"]=obj_no;
							row["obj_bo"]=obj_bo;
							row["obj_ty"]="tb";

							row["lanauage"]="cn";
							row["caption"]=txt.DataCaption;						
							row["width"]=txt.Width;
							row["heigth"]=txt.Height;
							row["x"]=txt.Left;
							row["y"]=txt.Top;
							row["tabindex"]=txt.TabIndex;
							
							row["cmdbtn"]=(txt.WinCmdBtn?"Y":"N");
							row["blank"]=(txt.DataAllowBlank?"Y":"N");
							row["datatype"]=(Int32)txt.DataType;
							row["keyintype"]=(Int32)txt.DataKeyInType;
							row["dsp_name"]=txt.DisplayColumnName.ToString();
							row["winsource"]=txt.WinSelectSource.ToString();
							row["wintitle"]=txt.WinTitle.ToString();
							row["winwidth"]=txt.WinColumnWidth.ToString();
							row["winkey"]=txt.WinOrderKey.ToString();
							row["datadef"]=txt.DataDefault.ToString();
							row["selectmode"]=(Int32)txt.SelectMode;
						
							dt.Rows.Add(row);
						}
						else
						{
							dtrow["prog_no"]=prog_no;
							dtrow["form_no"]=form_no;							
							dtrow["obj_bo"]=obj_bo;
							dtrow["obj_ty"]="tb";
							
							dtrow["lanauage"]="cn";
							dtrow["caption"]=txt.DataCaption;
							dtrow["width"]=txt.Width;
							dtrow["heigth"]=txt.Height;
							dtrow["x"]=txt.Left;
							dtrow["y"]=txt.Top;
							dtrow["tabindex"]=txt.TabIndex;

							dtrow["cmdbtn"]=(txt.WinCmdBtn?"Y":"N");
							dtrow["blank"]=(txt.DataAllowBlank?"Y":"N");
							dtrow["datatype"]=(Int32)txt.DataType;
							dtrow["keyintype"]=(Int32)txt.DataKeyInType;
							dtrow["dsp_name"]=txt.DisplayColumnName.ToString();
							dtrow["winsource"]=txt.WinSelectSource.ToString();
							dtrow["wintitle"]=txt.WinTitle.ToString();
							dtrow["winwidth"]=txt.WinColumnWidth.ToString();
							dtrow["winkey"]=txt.WinOrderKey.ToString();
							dtrow["datadef"]=txt.DataDefault.ToString();
							dtrow["selectmode"]=(Int32)txt.SelectMode;
						}				
						//保存将改变的记录
						if(Clientlib.SaveDataSYS03H(dt.GetChanges()))
						{
							dt.AcceptChanges();
						}						
					}
				}
				else
				{
					// Any other control, for example a TabControl or Panel, gets no row of its
					// own, but its children are still walked.
					WriteControls(prog_no,form_no,item,dt);
				}
			}			
		}
		#endregion 

		#region 获取窗体配置信息,呈现表单
		/// <summary>
		/// Applies the saved captions, screen scaling, a fixed font of size 10 and, for secured
		/// forms, role rights to objForm and all of its controls.
		/// </summary>
		public static void InitFormControls(Form objForm)
		{
			string fontName="宋体";
			int fontSize=10	;
			
			string form_no = objForm.Name.ToLower();			

			ExchTable et = Clientlib.GetDataFormControls(form_no);
			DataTable dt = et.DataTable;
			dt.PrimaryKey = new DataColumn[] {dt.Columns["obj_no"]};

			//呈现窗体标题
			if(dt !=null)
			{
				// The form's own row is found under its lowercased name, the obj_no that
				// SaveControls wrote for it.
				DataRow dtrow = dt.Rows.Find(form_no);
				if(dtrow !=null)
				{
					if (dtrow["caption"]!=null)
						objForm.Text=dtrow["caption"].ToString();
				}
			}

			//取出权限
			ExchTable exT=null;
			DataTable dtRigth=null;
			// Rights are loaded only for a BaseForm whose Security is true; otherwise dtRigth
			// stays null and no page, container or right is restricted.
			if(objForm is BaseForm)
			{	
				BaseForm tmpForm=objForm as BaseForm;
				if(tmpForm.Security)
				{
					exT=Clientlib.GetDataRoleRigth(form_no);
					dtRigth=exT.DataTable;
					dtRigth.PrimaryKey=new DataColumn[]{dtRigth.Columns["obj_no"]};
				}									
			}	

			//详细控件信息(包括tab页)
			InitControls(form_no,objForm,dt,fontName,fontSize,dtRigth);
		}

		/// <summary>
		/// Scales iControl by the screen factor, sets its saved caption, then handles each child by
		/// type. The factor is applied each time a control is visited, and GetSereen reads the
		/// screens again on every call.
		/// </summary>
		private static void InitControls(string form_no,Control iControl,DataTable dt,string fontName,int fontSize,DataTable dtRigth)
		{
			if(iControl == null)
				return;	
			float semtWidth=GetSereen();	
			
			// Example: with a working area 1280 wide the factor is 1.25, so a 200x20 control at
			// (40,8) becomes 250x25 at (50,10).
			iControl.Size=new Size(Convert.ToInt32(iControl.Width*semtWidth),Convert.ToInt32(iControl.Height*semtWidth)); 
			iControl.Location=new Point(Convert.ToInt32(iControl.Location.X*semtWidth),Convert.ToInt32(iControl.Location.Y*semtWidth));			
			
			//title
			if (dt!=null)
			{
				string obj_no = iControl.Name.ToLower();
				DataRow dtrow = dt.Rows.Find(obj_no);
				if(dtrow!=null)
				{
					iControl.Text = dtrow["caption"].ToString();
				}
			}
			string whereStr="obj_no";
			foreach(Control child in iControl.Controls)
			{
				if(child is TabControl)
				{
					// Recursing first scales the TabControl and, through the final else branch,
					// its pages and their contents.
					InitControls(form_no,child,dt,fontName,fontSize,dtRigth);
					TabControl tab=(TabControl)child;

					//迭记录
					if(dtRigth !=null)
					{
						// A page is removed when the rights table has no row for it or when its
						// is_browse flag is false.
						foreach(TabPage tbpage in tab.TabPages)
						{
							string keyValue=tbpage.Name.ToLower();
							DataRow dtrow = dtRigth.Rows.Find(keyValue);
							if(dtrow !=null)
							{
								// A permitted page was already initialised, and scaled once, with
								// the TabControl above.
								if(!ValidateUtil.ToBoolean(dtrow["is_browse"]))
									tab.TabPages.Remove(tbpage);
							}
							else
								tab.TabPages.Remove(tbpage);
						}
					}
					tab.SelectedIndex=0;
				}
				else if(child is DataContainer)
				{
					// With a rights table, a container with no rights row loses add, delete, edit,
					// confirm and field rights. Without a rights table, its existing settings are
					// left as they are.
					DataContainer dc=(DataContainer)child;
					//设置权限
					if(dtRigth !=null)
					{
						string keyValue=dc.Name.ToLower();
						DataRow dtrow = dtRigth.Rows.Find(keyValue);						
						if(dtrow !=null)
						{
							dc.SecurityAdd=ValidateUtil.ToBoolean(dtrow["is_add"]);
							dc.SecurityDelete=ValidateUtil.ToBoolean(dtrow["is_del"]);
							dc.SecurityEdit=ValidateUtil.ToBoolean(dtrow["is_edit"]);
							dc.SecuritySure=ValidateUtil.ToBoolean(dtrow["is_sure"]);
							dc.SecurityFailed=ValidateUtil.ToBoolean(dtrow["is_field"]);
						}
						else
						{
							dc.SecurityAdd=false;
							dc.SecurityDelete=false;
							dc.SecurityEdit=false;
							dc.SecuritySure=false;
							dc.SecurityFailed=false;
						}
					}

					InitControls(form_no,child,dt,fontName,fontSize,dtRigth);
				}
				else if (child is InputDataGrid)
				{
					// The grid itself is not rescaled or recursed into.
					InputDataGrid dg=(InputDataGrid)child;

					string obj_no = dg.Name.ToLower();
					// Column settings are fetched from the server for each grid, separately from
					// the form table.
					ExchTable gridEt = Clientlib.GetDataFormGridControls(form_no,obj_no);
					DataTable gridDt = gridEt.DataTable;
					// A grid with no saved columns keeps its own layout (InputDataGrid builds one
					// from the table).
					if (gridDt.Rows.Count>0)
					{						
						int rowCount=gridDt.Rows.Count;
						FieldStyle[] fs=new FieldStyle[rowCount];
						// One FieldStyle is built per saved column, in row order. "Y" in any
						// letter case means true, anything else false, and every column is made
						// visible with Normal style.
						for(int i=0;i<rowCount;i++)
						{
							fs[i].DataAllowBlank = gridDt.Rows[i]["blank"].ToString().ToUpper()== "Y" ?true:false;
							fs[i].WinCmdBtn =gridDt.Rows[i]["cmdbtn"].ToString().ToUpper()=="Y"?true:false;
							fs[i].DataCaption=gridDt.Rows[i]["caption"].ToString();
							fs[i].DataColumnName=gridDt.Rows[i]["map_name"].ToString();							
							fs[i].DisplayColumnName=gridDt.Rows[i]["dsp_name"].ToString();
							fs[i].DataDefault=gridDt.Rows[i]["datadef"].ToString();
							fs[i].DataKeyInType=(tagKeyInType)Convert.ToInt32(gridDt.Rows[i]["keyintype"]);
							fs[i].DataType=(tagDataType)Convert.ToInt32(gridDt.Rows[i]["datatype"]);
							fs[i].SelectMode=(tagSelectMode)Convert.ToInt32(gridDt.Rows[i]["selectmode"]);
							fs[i].WinTitle=gridDt.Rows[i]["wintitle"].ToString();
							fs[i].WinColumnList=gridDt.Rows[i]["winlist"].ToString();
							fs[i].WinColumnWidth=gridDt.Rows[i]["winwidth"].ToString();
							fs[i].WinSelectSource=gridDt.Rows[i]["winsource"].ToString();
							fs[i].WinOrderKey=gridDt.Rows[i]["winkey"].ToString();
							fs[i].Width=Convert.ToInt32(gridDt.Rows[i]["width"]);
							fs[i].Visible=true;
							fs[i].ColumnStyle=tagColumnStyle.Normal;
						}						
						dg.GridColumnStyle=fs;
					}
				}
				else if(child is InputTextBox)
				{
					// A textbox is scaled here instead of by recursion, so its own children are
					// not visited.
					InputTextBox txt = (InputTextBox)child;
					float myWidth = GetSereen();
					txt.Size=new Size(Convert.ToInt32(txt.Width*myWidth),Convert.ToInt32(txt.Height*myWidth)); 
					txt.Location=new Point(Convert.ToInt32(txt.Location.X*myWidth),Convert.ToInt32(txt.Location.Y*myWidth));
					// The caption is looked up with a DataTable.Select filter on obj_no. The fonts
					// are set only when the form table has at least one row.
					if ((dt!=null)&&(dt.Rows.Count>0))
					{
						string keyValue=txt.Name.ToLower();
						DataRow[] dtrow = dt.Select(whereStr + "='" + keyValue + "'");

						if(dtrow.Length >0)
						{
							DataRow curdtrow=dtrow[0];
							txt.DataCaption = curdtrow["caption"].ToString();
						}
						txt.CaptionFont=new Font(fontName,(float)fontSize);
						txt.DataFont= new Font(fontName,(float)fontSize);
						txt.Font=new Font(fontName,(float)fontSize);
					}
				}
				else if(child is TextBox)
				{
					// A plain TextBox gets only the font; it is not scaled.
					TextBox txt = (TextBox)child;				
					txt.Font=new Font(fontName,(float)fontSize);
				}
				else
				{
					InitControls(form_no,child,dt,fontName,fontSize,dtRigth);
				}
			}
		}

		/// <summary>
		/// Returns the width of the first screen's working area divided by 1024. For example, 1024
		/// gives 1.0 and 1920 gives 1.875; a taskbar docked at the side makes the working area
		/// narrower and so lowers the factor.
		/// </summary>
		public static float GetSereen()
		{
			float tmpWidth,tmpHeigth;
			Screen[] screens=Screen.AllScreens;
			tmpWidth=screens[0].WorkingArea.Width;
			tmpHeigth=screens[0].WorkingArea.Height;
			float work=tmpWidth/1024;		
			return work;
		}
		#endregion

		#region 选择输入
		public static ExchTable OpenWinYN(Point point)
		{
			// The empty title list splits into one empty title, which matches the one width and
			// the one column "yn".
			string WinTitleList="";
			string WinColumnWidth="100";
			string WinSource="yn";
			string[] WinTitleArr=WinTitleList.Split(',');
			string[] WinWidthArr=WinColumnWidth.Split(',');
			string[] WinMapColumnArr  = WinSource.Split(',');

			// Builds an in-memory two-row Y/N table and shows it in the non-paged picker at point.
			ExchTable et =new ExchTable();
			//创建架构
			DataTable dtM =new DataTable();
			dtM.Columns.Add(new DataColumn("yn",typeof(System.String)));
			DataRow drnewrow=dtM.NewRow();
			drnewrow[0]="Y";
			DataRow drnewrow1=dtM.NewRow();
			drnewrow1[0]="N";
			
			dtM.Rows.Add(drnewrow);
			dtM.Rows.Add(drnewrow1);
			dtM.AcceptChanges();
			et.DataTable=dtM;

			return OpenWin(WinTitleArr,WinMapColumnArr,WinWidthArr,et,point);
		}

		//枚举方式
		public static ExchTable OpenWin(string EnumKey)
		{
			string WinTitleList="代号,内容";
			string WinColumnWidth="50,100";
			// The key is lowercased and has its quotes doubled. The query selects two columns,
			// which matches the two titles and widths.
			string WinSource="select enmcode,enmvalue from messys17h where enmkey='"+EnumKey.ToLower().Replace("'","''")+"'";
			return OpenWin(WinTitleList,WinColumnWidth,WinSource);
		}

		/// <summary>
		/// 打开查询选择
		/// </summary>
		public static ExchTable OpenWin(string WinTitleList,string WinColumnWidth,string WinSource)
		{
			//处理返回值
			ExchTable et = new ExchTable();				
			//根据字段名从select拆分
			string startIndex=WinSource.Substring(7);
			// The column list is the text after the first 7 characters (the "select " prefix), up
			// to the first "from " in any letter case. For example, "select enmcode,enmvalue from
			// messys17h" gives enmcode and enmvalue. Without "from ", IndexOf returns -1 and
			// Substring throws.
			string SQLString=startIndex.Substring(0,startIndex.ToLower().IndexOf("from ")).Trim();
			
			string[] WinTitleArr = WinTitleList.Split(',');
			string[] WinWidthArr = WinColumnWidth.Split(',');
			string[] WinMapColumnArr  = SQLString.Split(',');
			

			// If titles and widths differ in count, or there are fewer columns than titles, an
			// empty ExchTable comes back and no query runs.
			if(WinTitleArr.Length!=WinWidthArr.Length || WinMapColumnArr.Length<WinTitleArr.Length)
			{
				//异常处理
				return et;
			}

			ExchTable selectET =new ExchTable();
			// The whole query runs here, and the result is shown in the non-paged picker at (0,0).
			DataTable dt=Clientlib.ExecuteQuery(WinSource);
			selectET.DataTable=dt;

			return OpenWin(WinTitleArr,WinMapColumnArr,WinWidthArr,selectET,new Point(0,0));
		}
		/// <summary>
		/// 打开查询选择
		/// </summary>
		public static ExchTable OpenWin(string WinTitleList,string WinColumnWidth,string WinSource,string WinOrder)
		{
			//处理返回值
			ExchTable et = new ExchTable();				
			//根据字段名从select拆分
			string startIndex=WinSource.Substring(7);
			// Same column parsing and checks as the three-argument overload.
			string SQLString=startIndex.Substring(0,startIndex.ToLower().IndexOf("from ")).Trim();
			
			string[] WinTitleArr = WinTitleList.Split(',');
			string[] WinWidthArr = WinColumnWidth.Split(',');
			string[] WinMapColumnArr  = SQLString.Split(',');
			

			if(WinTitleArr.Length!=WinWidthArr.Length || WinMapColumnArr.Length<WinTitleArr.Length)
			{
				//异常处理
				return et;
			}

			// The SQL and order are passed on without being run, and the paging dialog queries
			// them itself.
			return OpenWin(WinTitleArr,WinMapColumnArr,WinWidthArr,WinSource,WinOrder);
		}
		/// <summary>
		/// 打开一个可分页的查询
		/// </summary>
		private static ExchTable OpenWin(string[] mTitleList,string[] mColumnList,string[] mSizeList,string WinSource,string WinOrder)
		{
			ExchTable et = new ExchTable();
			// The dialog is loaded in OutPage mode before it is shown. A selection is returned
			// only when the dialog ends with OK; otherwise the result is an empty ExchTable.
			frmOpenWins frmWin=new frmOpenWins(mTitleList,mColumnList,mSizeList,WinSource,WinOrder);			
			frmWin.OpenWin(tagPageMethod.OutPage);
			if(frmWin.ShowDialog()==DialogResult.OK)
				et =frmWin.SelectData;
			return et;
		}

		/// <summary>
		/// 打开一个不可分页的查询
		/// </summary>
		private static ExchTable OpenWin(string[] mTitleList,string[] mColumnList,string[] mSizeList,ExchTable exTable,Point point)
		{
			ExchTable et = new ExchTable();
			// An empty source table shows a message instead of the dialog and returns an empty
			// ExchTable.
			if(exTable.Count>0)
			{
				frmOpenWin frmWin=new frmOpenWin();			
				frmWin.OpenWin(mTitleList,mColumnList,mSizeList,exTable,point);
				if(frmWin.ShowDialog()==DialogResult.OK)
					et =frmWin.SelectData;
			}
			else
				MessageBox.Show("没有数据可查询!","Query");
			return et;
		}
		#endregion

		#region 取数据集
		/// <summary>
		/// 通过枚举型取枚举的显示清单  mode34c1
		/// </summary>
		public static System.Data.DataTable GetEnmValue(string enmKey,string enmCode)
		{
			// Forwards to Clientlib, as do GetDataValue, IsRecordExist and CallForm below.
			return Clientlib.GetEnmValue(enmKey,enmCode);
		}

		/// <summary>
		/// 取固定几个值清单
		/// </summary>
		public static System.Data.DataTable GetDataValue(string SQLString,string KeyList,string ValueList)
		{
			return Clientlib.GetDataValue(SQLString,KeyList,ValueList);
		}
		#endregion

		#region 业务使用方法		
		/// <summary>
		/// 判断数据是否存在
		/// </summary>
		public static RecordExist IsRecordExist(string TableName,string KeyList,string ValueList,string Guid)
		{
			return Clientlib.IsRecordExist(TableName,KeyList,ValueList,Guid);
		}
		#endregion
						
		#region 函数跳转call(formname.dll--表单名字)
		public static void CallForm(System.Windows.Forms.Form mainForm,string ProgNo)
		{
			Clientlib.CallForm(mainForm,ProgNo);
		}
		#endregion
	}
	#endregion
}
