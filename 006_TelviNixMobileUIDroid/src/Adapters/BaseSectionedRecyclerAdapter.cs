/*
 * Adapter variant that turns a flat list of models into a mixed list of header rows and item rows,
 * inserting a header whenever a row's computed section title changes. Header entries are
 * SectionModel records with no Model. They get their own view type, header layout and holder,
 * while item rows go through the base binding path. With multiple selection enabled, tapping a
 * header can select or clear every item under that title.
 */
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Droid.Extensions;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public abstract class BaseSectionedRecyclerAdapter<TModel, TViewModel> : BaseRecyclerAdapter<SectionModel<TModel>, TViewModel>
        where TModel : class
        where TViewModel : BaseRecyclerViewModel
    {
        /// <summary>
        /// Any value distinct from the base adapter's default view type works here. It only tells
        /// OnCreateViewHolder which layout to inflate.
        /// </summary>
        private const int SECTION_VIEW_TYPE = 42;

        private readonly int rowResource;
        private readonly int sectionResource;
        private readonly Func<TModel, string> calculateSectionTitleFunc;

        /// <summary>
        /// Starts with an empty list, and rows arrive only through Update.
        /// </summary>
        protected BaseSectionedRecyclerAdapter(Func<TModel, string> calculateSectionTitleFunc, int rowResource, Models.SelectionMode selectionMode) 
            : base([], rowResource, selectionMode)
        {
            this.rowResource = rowResource;
            sectionResource = Resource.Layout.control_section_header;

            this.calculateSectionTitleFunc = calculateSectionTitleFunc;
        }

        public bool ShowSections { private get; set; }

        public bool SelectAllSectionItemsOnClick { private get; set; }

        /// <summary>
        /// Example with ShowSections on and titles A, A, B: header A, item, item, header B, item. A
        /// row with an empty title gets no header but still becomes the previous title, so A,
        /// empty, A yields header A twice. The placeholder makes the first titled row differ from
        /// the previous title.
        /// </summary>
        private List<SelectableData<SectionModel<TModel>>> CreateSectionData(IEnumerable<TModel> data)
        {
            var newData = new List<SelectableData<SectionModel<TModel>>>();

            const string emptyTitlePlaceholder = "~~NOTHING~~";
            var previousTitle = emptyTitlePlaceholder;

            foreach (var row in data)
            {
                var title = calculateSectionTitleFunc(row);

                if (ShowSections && title.HasValue() && previousTitle != title)
                {
                    newData.Add(new SelectableData<SectionModel<TModel>>
                    {
                        Data = new SectionModel<TModel>
                        {
                            SectionTitle = title
                        },
                    });
                }

                newData.Add(new SelectableData<SectionModel<TModel>>
                {
                    Data = new SectionModel<TModel>
                    {
                        Model = row,
                        SectionTitle = title
                    },
                });

                previousTitle = title;
            }

            return newData;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType is SECTION_VIEW_TYPE)
            {
                var sectionView = LayoutInflater.From(parent.Context).Inflate(sectionResource, parent, false);
                return CreateSectionViewModel(sectionView);
            }
            else
            {
                var view = LayoutInflater.From(parent.Context).Inflate(rowResource, parent, false);
                return CreateViewModel(view);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (IsSection(position))
            {
                PopulateSectionViewModel(holder as SectionViewModel, selectableData[position].Data.SectionTitle, position);
            }
            else
            {
                PopulateViewModel(holder as TViewModel, selectableData[position], position);
            }
        }

        public override int GetItemViewType(int position)
        {
            return IsSection(position) ? SECTION_VIEW_TYPE : base.GetItemViewType(position);
        }

        /// <summary>
        /// Only each input entry's Model is kept. Headers are regenerated from the titles and
        /// selection state is reset.
        /// </summary>
        public override void Update(IEnumerable<SectionModel<TModel>> items)
        {
            BeforeUpdate();

            selectableData.Clear();

            var newData = CreateSectionData(items.Select(i => i.Model));

            selectableData.AddRange(newData);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// A row is a header exactly when its SectionModel has no Model.
        /// </summary>
        protected bool IsSection(int position)
        {
            return selectableData[position].Data.IsSection;
        }

        private SectionViewModel CreateSectionViewModel(View view)
        {
            return new SectionViewModel(view);
        }

        private void PopulateSectionViewModel(SectionViewModel viewModel, string sectionTitle, int position)
        {
            // Top margin visibility is tied to position > 0, so the first header is treated
            // differently from later ones.
            viewModel.TopMargin.SetVisibility(position > 0, false);
            viewModel.SectionTitle.Text = sectionTitle;

            // Header taps are handled here rather than through the base click logic, so a header
            // row never toggles its own selection.
            viewModel.OnClick = () =>
            {
                SelectAllSectionItems(sectionTitle);
                return Task.CompletedTask;
            };
        }

        /// <summary>
        /// Acts only with multiple selection, SelectAllSectionItemsOnClick set and a title present.
        /// If every item under the title is already selected, all are cleared. Otherwise all are
        /// selected, so 2 of 3 selected becomes all 3.
        /// </summary>
        protected void SelectAllSectionItems(string sectionTitle)
        {
            if (SelectionMode is not Models.SelectionMode.AllowMultipleSelection || !SelectAllSectionItemsOnClick || sectionTitle.DoesNotHaveValue())
            {
                return;
            }

            var sectionItems = selectableData.Where(d => !d.Data.IsSection).ToList().Where(d => d.Data.SectionTitle == sectionTitle).ToList();

            var allSelected = sectionItems.All(i => SelectedItems.Contains(i.Data));

            foreach (var item in sectionItems)
            {
                selectableData.First(i => i == item).IsSelected = !allSelected;
            }

            OnSelectionChanged?.Invoke();
            NotifyDataSetChanged();
        }
    }
}
