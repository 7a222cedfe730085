// 设置列表页：排序、删除与新增/编辑窗口保存后的刷新
function reload() {
    location.reload();
}
function sortBy(column) {
    var query = new URLSearchParams(location.search);
    query.set('order', query.get('sort') == column && query.get('order') == 'asc' ? 'desc' : 'asc');
    query.set('sort', column);
    location.search = query.toString();
}
function send(query) {
    var xhr = new XMLHttpRequest();
    xhr.open('GET', location.pathname + '?' + query, false);
    xhr.send();
    alert(JSON.parse(xhr.responseText).data);
    reload();
}
function deleteOne(id) {
    if (confirm('确定删除该项？')) send('did=' + id);
}
function deleteChecked() {
    var ids = [];
    var boxes = document.getElementsByName('chk');
    for (var i = 0; i < boxes.length; i++)
        if (boxes[i].checked) ids.push(boxes[i].value);
    if (ids.length > 0 && confirm('确定删除选中的' + ids.length + '项？')) send('dlist=' + ids.join(','));
}
