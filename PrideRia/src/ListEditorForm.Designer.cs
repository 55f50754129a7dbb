internal sealed partial class ListEditorForm
{
    /// <summary>
    /// Designer variable used to keep track of non-visual components.
    /// </summary>
    private System.ComponentModel.IContainer components;
    internal System.Windows.Forms.Button CancelButton;

    internal System.Windows.Forms.Button OkButton;

    internal System.Windows.Forms.ListBox ItemsListBox;

    internal System.Windows.Forms.Button AddButton;

    internal System.Windows.Forms.Button RemoveButton;


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ListEditorForm));
        CancelButton = new System.Windows.Forms.Button();
        OkButton = new System.Windows.Forms.Button();
        AddButton = new System.Windows.Forms.Button();
        RemoveButton = new System.Windows.Forms.Button();
        ItemsListBox = new System.Windows.Forms.ListBox();
        SuspendLayout();
        // 
        // CancelButton
        // 
        CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        CancelButton.BackColor = System.Drawing.SystemColors.Control;
        CancelButton.Cursor = System.Windows.Forms.Cursors.Default;
        CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        CancelButton.Font = new System.Drawing.Font("Verdana", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        CancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
        CancelButton.Location = new System.Drawing.Point(226, 206);
        CancelButton.Name = "_btnCheck";
        CancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        CancelButton.Size = new System.Drawing.Size(81, 25);
        CancelButton.TabIndex = 4;
        CancelButton.Text = "Check";
        CancelButton.UseVisualStyleBackColor = false;
        CancelButton.Click += CancelButton_Click;
        // 
        // OkButton
        // 
        OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        OkButton.BackColor = System.Drawing.SystemColors.Control;
        OkButton.Cursor = System.Windows.Forms.Cursors.Default;
        OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        OkButton.Font = new System.Drawing.Font("Verdana", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        OkButton.ForeColor = System.Drawing.SystemColors.ControlText;
        OkButton.Location = new System.Drawing.Point(136, 206);
        OkButton.Name = "_btnClose";
        OkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        OkButton.Size = new System.Drawing.Size(81, 25);
        OkButton.TabIndex = 3;
        OkButton.Text = "Close";
        OkButton.UseVisualStyleBackColor = false;
        OkButton.Click += OkButton_Click;
        // 
        // AddButton
        // 
        AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        AddButton.BackColor = System.Drawing.SystemColors.Control;
        AddButton.Cursor = System.Windows.Forms.Cursors.Default;
        AddButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        AddButton.Font = new System.Drawing.Font("Verdana", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        AddButton.ForeColor = System.Drawing.SystemColors.ControlText;
        AddButton.Location = new System.Drawing.Point(248, 12);
        AddButton.Name = "_btnAdd";
        AddButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        AddButton.Size = new System.Drawing.Size(59, 21);
        AddButton.TabIndex = 1;
        AddButton.Text = "Add";
        AddButton.UseVisualStyleBackColor = false;
        AddButton.Click += new System.EventHandler(AddButton_Click);
        // 
        // RemoveButton
        // 
        RemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        RemoveButton.BackColor = System.Drawing.SystemColors.Control;
        RemoveButton.Cursor = System.Windows.Forms.Cursors.Default;
        RemoveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        RemoveButton.Font = new System.Drawing.Font("Verdana", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        RemoveButton.ForeColor = System.Drawing.SystemColors.ControlText;
        RemoveButton.Location = new System.Drawing.Point(248, 39);
        RemoveButton.Name = "_btnRemove";
        RemoveButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        RemoveButton.Size = new System.Drawing.Size(59, 21);
        RemoveButton.TabIndex = 2;
        RemoveButton.Text = "Remove";
        RemoveButton.UseVisualStyleBackColor = false;
        RemoveButton.Click += new System.EventHandler((sender, e) =>
        {
            try
            {
                if (ItemsListBox.SelectedItem != null)
                {
                    ItemsListBox.Items.Remove(ItemsListBox.SelectedItem);
                }
            }
            catch (System.Exception ex)
            {
                PrideRia.Services.ExceptionHandler.HandleException(ex);
            } }
        );
        // 
        // ItemsListBox
        // 
        ItemsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        ItemsListBox.BackColor = System.Drawing.SystemColors.Window;
        ItemsListBox.Cursor = System.Windows.Forms.Cursors.Default;
        ItemsListBox.Font = new System.Drawing.Font("Verdana", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        ItemsListBox.ForeColor = System.Drawing.SystemColors.WindowText;
        ItemsListBox.ItemHeight = 14;
        ItemsListBox.Location = new System.Drawing.Point(12, 12);
        ItemsListBox.Name = "_lstSettings";
        ItemsListBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        ItemsListBox.Size = new System.Drawing.Size(205, 172);
        ItemsListBox.TabIndex = 0;
        // 
        // ListEditorForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(319, 243);
        Controls.Add(AddButton);
        Controls.Add(RemoveButton);
        Controls.Add(ItemsListBox);
        Controls.Add(CancelButton);
        Controls.Add(OkButton);
        Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FormDataCheck";
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Data Check Settings";
        Load += ListEditorForm_Load;
        ResumeLayout(false);

    }
}
