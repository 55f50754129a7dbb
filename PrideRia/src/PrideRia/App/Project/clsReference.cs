using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using IxvoRix;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PrideRia.App.Project
{
    /// <summary>
    /// Reference (file, group or user values) of a project for relative calculations.
    /// </summary>
    public class clsReference
    {
        private clsProject mProject;
        private RefType mType;
        private short mGroupID;
        private clsGroup mGroup;
        private clsParams mFile;
        /// <summary>
        /// One slot per FilterId used as an index; Save and Load cover FB_12 through FB_160000,
        /// which must stay within these 49 slots.
        /// </summary>
        private float[] mValues = new float[49];

        /// <summary>
        /// Constructs reference object for a given project.
        /// </summary>
        /// <param name="project">owner project.</param>
        public clsReference(clsProject project)
        {
            mProject = project;
            mType = RefType.REF_NONE;
        }

        /// <summary>
        /// Indicates that reference file or reference group must be calculated.
        /// </summary>
        /// <param name="param">the param to calculate.</param>
        /// <param name="bandWidth">required band width that should be calculated.</param>
        public void Calculate(ParamType param, BandWidthType bandWidth)
        {
            try
            {
                switch (ReferenceType)
                {
                    case RefType.REF_FILE:
                        FilterId minBandIndex = FilterSupport.GetMinBand(bandWidth);
                        // The top band depends on the reference file's sample rate, so this file
                        // may get fewer bands than the project files.
                        FilterId maxBandIndex = FilterSupport.GetMaxBand(mFile.AfInfo.SampleRate, bandWidth);

                        // Attach and Detach frame the band calculation; when an exception is
                        // thrown in between, Detach is skipped.
                        mFile.Attach();
                        for (FilterId i = minBandIndex; i <= maxBandIndex; i++)
                        {
                            mFile.CalcParameters(param, i);
                        }
                        mFile.Detach();
                        break;
                    case RefType.REF_GROUP:
                        mGroup.CalcSync(param, bandWidth);
                        break;
                    case RefType.REF_NONE:
                        break;
                    case RefType.REF_USER:
                        break;
                }

            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }
        }

        // methodes to get and set reference values 

        /// <summary>
        /// Returns value at the given channel and filterIndex.
        /// </summary>
        /// <param name="param">parameter to get.</param>
        /// <param name="channel">channel to get.</param>
        /// <param name="filterIndex">filter to get.</param>
        public float Value(ParamType param, short channel, FilterId filterIndex)
        {
            float result = 0;

            try
            {
                switch (mType)
                {
                    case RefType.REF_NONE:
                        result = 0;
                        break;
                    case RefType.REF_FILE:
                        result = mFile.ValueNoRef(param, channel, filterIndex);
                        break;
                    case RefType.REF_GROUP:
                        BandWidthType bandWidth;
                        // The band width is taken from the filter index: bands below FB_16000
                        // count as octave bands, the rest as third-octave bands.
                        if (filterIndex < FilterId.FB_16000) bandWidth = BandWidthType.FullOctave;
                        else bandWidth = BandWidthType.ThirdOctave;

                        // group object does only calculate on visible files and does not reset,...
                        if (!mGroup.Done(param, (short)bandWidth))
                            mGroup.CalcSync(param, bandWidth);

                        result = (float)mGroup.Average(param, channel, filterIndex);
                        break;
                    case RefType.REF_USER:
                        // User values are the same for every parameter and channel, and only the
                        // filter index selects one.
                        result = mValues[(int)filterIndex];
                        break;
                }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }

            return result;
        }

        /// <summary>
        /// Determines wether a value at the given channel and filterIndex is valid.
        /// </summary>
        /// <param name="param">parameter to check.</param>
        /// <param name="channel">channel to check.</param>
        /// <param name="filterIndex">filter to check.</param>
        public bool Valid(ParamType param, short channel, FilterId filterIndex)
        {
            bool result = false;

            try
            {
                switch (mType)
                {
                    case RefType.REF_NONE:
                        // Types other than file always count as valid, so only a file reference
                        // can mark a value invalid.
                        result = true;
                        break;
                    case RefType.REF_FILE:
                        result = mFile.ValidNoRef(param, channel, filterIndex);
                        break;
                    case RefType.REF_GROUP:
                        result = true;
                        break;
                    case RefType.REF_USER:
                        result = true;
                        break;
                }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }

            return result;
        }

        // methodes to set / get attributes

        /// <summary>
        /// Gets/sets reference group type (see enum RefType).
        /// </summary>
        public RefType ReferenceType { get { return mType; } set { mType = value; } }

        /// <summary>
        /// Gets/sets filename for reference file object.
        /// </summary>
        public string FileName { get { string result = string.Empty; if (mType == RefType.REF_FILE && mFile != null) result = mFile.FileName; return result; } set { if (File.Exists(value)) { mType = RefType.REF_FILE; mFile = new clsParams(); mFile.FileName = value; } else { ErrorHandler.HandleError(Error.E_REFERENCE_FILE); ReferenceType = RefType.REF_NONE;mFile = null; } } }

        /// <summary>
        /// Gets/sets reference value a given filterIndex to a given value.
        /// </summary>
        /// <param name="filterIndex">filter where to set value</param>
        /// <returns>the reference value</returns>
        public float GetRefValue(FilterId filterIndex) { return mValues[(int)filterIndex]; }
        public void SetRefValue(FilterId filterIndex, float value) { mValues[(int)filterIndex] = value; }

        /// <summary>
        /// Gets/sets reference group.
        /// </summary>
        public clsGroup Group {
            get {
                clsGroup result = null;
                if (ReferenceType == RefType.REF_GROUP)
                    result = mGroup;
                return result;
            }
            set { SetGroup(value); }
        }

        /// <summary>
        /// Gets/sets reference group ID.
        /// </summary>
        public short GroupID { get { return mGroupID; } set { ReferenceType = RefType.REF_GROUP; mGroupID = value; SetGroup(mProject.GetGroupByID(mGroupID)); } }

        private void SetGroup(clsGroup group)
        {
            if (group == null)
                return;
            // Only takes effect when the ID and type already match, so GroupID sets both before
            // calling here.
            if (group.ID == this.GroupID && ReferenceType == RefType.REF_GROUP)
            {
                // The reference keeps a copy of the group and marks it as a reference, so changes
                // to the project group only reach it through Update.
                mGroup = group.Duplicate();
                mGroup.Name = group.Name;
                mGroup.IsReference = true;
            }
        }

        /// <summary>
        /// Updates reference group, by retrieving the reference ID from
        /// group list of project.
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            bool result = false;

            if (ReferenceType == RefType.REF_GROUP)
            {
                clsGroup group = mProject.GetGroupByID(mGroupID);
                if (group != null)
                {
                    SetGroup(group);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Method to check whether reference is compatible with the parameter.
        /// </summary>
        /// <param name="param">parameter to check.</param>
        /// <returns>true if calculation is possible with the reference otherwise false.</returns>
        private bool IsReferenceCompatible(ParamType param)
        {
            bool result = false;

            if (ParamSupport.GetParamClass(param) == ParamClass.PC_LEVEL && !ParamSupport.IsFrequencyIndependent(param))
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Reference types (NONE/FILE,GROUP) to calculate.
        /// </summary>
        public enum RefType { REF_NONE, REF_FILE, REF_GROUP, REF_USER }

        #region interprocess communication

        /// <summary>
        /// Saves element to data storage file.
        /// </summary>
        /// <param name="ds">reference to storage file.</param>
        /// <param name="rootFolder">abolute root folder path.</param>
        public void Save(DataStore ds, string rootFolder)
        {
            try
            {
                // build new complete file name for file section
                string path = Constants.Project;
                // clear reference file 
                ds.DeleteValue(path);

                // add reference file
                path += Constants.Reference;

                ds.SetValue(path + Constants.Type, this.ReferenceType.ToString());
                // FileName is empty for any type other than file, so an empty relative path is
                // stored then.
                ds.SetValue(path + Constants.ClsWave.FileName, PathUtil.GetRelativePath(this.FileName, rootFolder));
                ds.SetValue(path + Constants.Group + Constants.ClsGroup.ID, this.GroupID);

                FilterId i;
                string valuestring = string.Empty;

                for (i = FilterId.FB_12; i <= FilterId.FB_160000; i++)
                {
                    // The Values constant is both the key suffix and the separator, so each value
                    // ends with it and a split gives one extra trailing empty item.
                    valuestring += this.GetRefValue(i).ToString(CultureInfo.InvariantCulture) + Constants.Values;
                }
                ds.SetValue(path + Constants.Values, valuestring);
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }
        }

        /// <summary>
        /// Loads element from storage file identified by FileRef.
        /// </summary>
        /// <param name="ds">reference to storage file.</param>
        /// <param name="rootFolder">absolute path of project file folder to use as root folder.</param>
        public void Load(DataStore ds, string rootFolder)
        {
            try
            {
                FilterId i;

                string basePath = Constants.Project + Constants.Reference;

                // read attributes
                string fileName = ds.GetValue(basePath + Constants.ClsWave.FileName, string.Empty);
                // Setting FileName switches the type to file or, if the file is missing, to none;
                // the stored type read below overrides that.
                if (!string.IsNullOrEmpty(fileName))
                    this.FileName = PathUtil.GetCanonicalPath(fileName, rootFolder);

                // read values (stored as vector)
                string[] values = ds.GetValue(basePath + Constants.Values, string.Empty).Split(new string[] { Constants.Values }, StringSplitOptions.None);

                // With fewer than 44 items the stored user values are ignored and the defaults
                // stay; reading to FB_160000 still requires enough items.
                if (values.Length >= 44)
                {
                    for (i = FilterId.FB_12; i <= FilterId.FB_160000; i++)
                    {
                        SetRefValue(i, DataStore.ParseFloat(values[(int)i], 0));
                    }
                }

                // read reference type
                RefType refType = ds.GetValue<RefType>(basePath + Constants.Type, RefType.REF_NONE);

                // A file reference whose file could not be found falls back to none instead of a
                // file reference with no file.
                if (refType == RefType.REF_FILE && this.FileName == string.Empty)
                {
                    ReferenceType = RefType.REF_NONE;
                }
                else ReferenceType = refType;

                // now that all properties of this object are initialized, if reference type was GROUP
                //  set the group reference by its id

                if (ReferenceType == RefType.REF_GROUP)
                {
                    // Set after the type has been read, because the GroupID setter calls SetGroup,
                    // and that looks up the group among the groups loaded before it.
                    this.GroupID = (short)ds.GetValue(basePath + Constants.Group + Constants.ClsGroup.ID, 1);
                }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }
        }

        #endregion interprocess communication
    }
}
